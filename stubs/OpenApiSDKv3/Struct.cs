// Stand-in for the device's OpenAPI SDK (the maker's library, not available here): only the types
// and members that PSNv3's PollingResource and its callers use. They are structs with public
// fields, so a job read out of a snapshot is a copy that can be changed without touching the
// snapshot. A new, empty snapshot has ArraySize 0 and reads as an empty list.
namespace DRADEVIO.OpenApiSDKv3.Outer.Struct
{
    public enum eComJobType { Print, PrintAndStore, StoredFile }

    public enum eComSendMode { CreatePrintJob_CreateSndJob = 1 }

    public struct cJobDetail
    {
        public eComSendMode SendMode;
        public string DriverJobID;
    }

    public struct cKindOfJob
    {
        public eComJobType JobType;
        public cJobDetail JobDetail;
    }

    public struct cJob
    {
        public long JobID;
        public cKindOfJob KindOfJob;
    }

    public struct cJobHistory
    {
        public long JobID;
        public cKindOfJob KindOfJob;
    }

    /// <summary>Device-side parameters of one job; the element at index i belongs to the job at index i.</summary>
    public struct cJobPara
    {
        public int PaperOutput;
    }

    public struct cJobList
    {
        public int ArraySize;
        public cJob[] Job;
    }

    public struct cJobParaInf
    {
        public cJobPara[] Job;
    }

    public struct cGetJobListOPData
    {
        public cJobList JobList;
        public cJobParaInf JobParaInf;
    }

    public struct cJobhistoryList
    {
        public int ArraySize;
        public cJobHistory[] JobHistory;
    }

    public struct cJobhistoryParaInf
    {
        public cJobPara[] JobHistory;
    }

    public struct cGetJobhistoryListOPData
    {
        public cJobhistoryList JobhistoryList;
        public cJobhistoryParaInf JobhistoryParaInf;
    }
}
