// Does the caller's part for PSNv3 and the print-start receiver: fills a PollingResource with a
// small job list, as the poller would from the device, starts the receiver, and looks up each
// print start by its driver job id. Each command-line argument is one print start, signalled
// through the printer driver's stand-in (stubs/PrinterDriverNotify).
using System;
using System.Runtime.InteropServices;
using DRADEVIO.OpenApiSDKv3.Outer.Struct;
using jp.dradevio.BT.PSN.PSRcvr;
using PSNv3;

class Program
{
    [DllImport("KMPSNBD.DLL")]
    static extern int BdcStartPrint(string jobid, string printername);

    static readonly PollingResource polling = new PollingResource();

    static void Main(string[] args)
    {
        var list = new cGetJobListOPData();
        list.JobList.ArraySize = 3;
        list.JobList.Job = new[] { Job(101, "D-101", eComJobType.PrintAndStore), Job(102, "D-102", eComJobType.Print), Job(103, "D-103", eComJobType.StoredFile) };
        list.JobParaInf.Job = new cJobPara[3];
        polling.WriteList(list);

        PrintStartReceiver.PrintStart += OnPrintStart;
        PrintStartReceiver.StartReceiver();
        foreach (string driverJobID in args)
            BdcStartPrint(driverJobID, "Printer-1");
        PrintStartReceiver.EndReceiver();
    }

    static cJob Job(long jobID, string driverJobID, eComJobType jobType)
    {
        var job = new cJob { JobID = jobID };
        job.KindOfJob.JobType = jobType;
        job.KindOfJob.JobDetail.DriverJobID = driverJobID;
        return job;
    }

    static void OnPrintStart(PrintStartEventArgs e)
    {
        bool exist = false;
        cJob job = polling.ReadListMirage(new JobInfo { DriverJobID = e.DriverJobID }, ref exist);
        Console.WriteLine("print start: driver job {0} on {1}: {2}", e.DriverJobID, e.PrinterName, exist
            ? string.Format("job {0}, {1}, send mode {2}", job.JobID, job.KindOfJob.JobType, job.KindOfJob.JobDetail.SendMode)
            : "no matching job");
    }
}
