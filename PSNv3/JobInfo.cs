namespace PSNv3
{
    #region JobInfoクラス
    /// <summary>
    /// JobInfoクラス
    /// </summary>
    public class JobInfo
    {
        /// <summary>
        /// ジョブの種別．See also eJobType
        /// </summary>
        public eJobType JobType;
        /// <summary>
        /// プリンタI/Fでの受領順．0以上．
        /// </summary>
        public int OriginalNum;
        /// <summary>
        /// プリントコピー回数
        /// </summary>
        public int CopyNum;
        /// <summary>
        /// Jetdirectのジョブ番号
        /// </summary>
        public long JobID;
        /// <summary>
        /// PCプリンタ印刷ジョブ識別フラグ(UNIX PSではHKP)
        /// true:PCプリンタジョブ
        /// </summary>
        public bool PcJob;
        /// <summary>
        /// ジョブモニタの取得したジョブの順序．<br/>受領順(OriginalNum)とは異なり，ジョブキャンセル時等に値がスキップする．
        /// </summary>
        public int ID;
        /// <summary>
        /// 内部的なstatus種別．ジョブ種別(JobType)別に異なる．
        /// </summary>
        public int StatusDetail;
        /// <summary>
        /// 手動でのモニタリングが必要かどうかを表すフラグ．trueの場合ジョブ終了後に手動でモニタリングを行う．
        /// envJOBCHK=0(何もしない)でジョブモニタが有効の場合にtrueになる．
        /// </summary>
        public bool ManualMonitoring;
        /// <summary>
        /// ジョブリストにジョブを表示するかどうかのフラグ<br/>
        /// ジョブリストに同じジョブが二つ以上表示されないための制御用．
        /// </summary>
        public bool Display;
        /// <summary>
        /// パスワード付印刷ジョブの認証中(true)認証成功(false)状態を示すフラグ．
        /// </summary>
        public bool LockPrint;
        /// <summary>
        /// パスワード付印刷ジョブのアイコン表示を行うかどうかのフラグ．
        /// </summary>
        public bool WithPrint;
        /// <summary>
        /// 現在監視処理中のジョブかどうかのフラグ
        /// </summary>
        public bool Monitoring;
        /// <summary>
        /// モニタスレッド再起動時の印刷ジョブかどうかのフラグ
        /// </summary>
        public bool ResumeFlag;
        /// <summary>
        /// PCプリントコマンド送信時間
        /// </summary>
        public string CreateTime = "";
        /// <summary>
        /// ドライバから指定されるジョブ識別用のID
        /// </summary>
        public string DriverJobID = "";
        /// <summary>
        /// ドキュメント名
        /// </summary>
        public string DocName = "";
        /// <summary>
        /// デバイス名
        /// </summary>
        public string DevName = "";
        /// <summary>
        /// デバイスアドレス
        /// </summary>
        public string DevAddress = "";
        /// <summary>
        /// プリンタオブジェクト名
        /// </summary>
        public string PrnName = "";
        /// <summary>
        /// ジョブ依頼を受付けた時刻
        /// </summary>
        public string EventTime = "";
        /// <summary>
        /// 出力表示文字列．"logic"で指定した文字列になる．
        /// </summary>
        public string Destination = "";
        /// <summary>
        /// ジョブのステータス．
        /// </summary>
        public eJobStatus JobStatus = eJobStatus.Other;
        /// <summary>
        /// tentativeステータスからjoblogを出力する場合はfalse．
        /// </summary>
        public bool UncompFlag = true;
        /// <summary>
        /// JobEvent.pubで定義されている5文字の文字列による識別子．使用可能な値は"PJADD"，"PJPRG"，"PJPRS"，"PJEND"，"PJDEL"の5個．
        /// </summary>
        public string MessageID = "";
        /// <summary>
        /// モニタ側からジョブのステータス表示を強制的に変更する必要がある場合の識別子．空文字列かeJobStatusの文字列表現が入る．
        /// </summary>
        public string ForceMessageID = "";
        /// <summary>
        /// コメント内容．"logic"で指定した文字列になる．
        /// </summary>
        public string Comment = "";
        /// <summary>
        /// アラート詳細情報文字列．ferに渡す．
        /// </summary>
        public string AlertDetaile = "";
    }
    #endregion
}
