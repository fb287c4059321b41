namespace PSNv3
{
    /// <summary>
    /// ジョブの種別．JobInfo.JobTypeの型．
    /// </summary>
    public enum eJobType
    {
    }

    /// <summary>
    /// ジョブのステータス．JobInfo.JobStatusの型で，ForceMessageIDにはその文字列表現が入る．
    /// </summary>
    public enum eJobStatus
    {
        Other,
    }
}
