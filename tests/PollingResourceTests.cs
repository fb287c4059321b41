/*
 * Tests that PollingResource finds a job in its polled job list or job history from a JobInfo key,
 * setting the ref exist flag on a hit. Each test builds a fresh resource through Polled, which
 * writes one four-job list and a matching history. As the tests expect, a JobID other than zero
 * selects by job id and zero selects by driver job id. The mirage reads return the job with its
 * type and send mode rewritten by a print path rule, while ReadList returns it as polled and the
 * stored snapshot is not changed.
 */
using System;
using DRADEVIO.OpenApiSDKv3.Outer.Struct;
using PSNv3;
using Xunit;

namespace PrintStatusNotifier.Tests
{
    public class PollingResourceTests
    {
        /// <summary>
        /// Only the id, type and driver job id are set, so SendMode stays at its default, which the
        /// mirage tests compare against.
        /// </summary>
        static cJob Job(long jobID, string driverJobID, eComJobType jobType)
        {
            var job = new cJob { JobID = jobID };
            job.KindOfJob.JobType = jobType;
            job.KindOfJob.JobDetail.DriverJobID = driverJobID;
            return job;
        }

        /// <summary>
        /// Jobs 1 to 4 with driver job ids D4 to D1, crossed over so that a lookup on the wrong key
        /// finds another job; only job 4 has paper output. The history holds the same jobs.
        /// </summary>
        static PollingResource Polled()
        {
            var list = new cGetJobListOPData();
            list.JobList.ArraySize = 4;
            list.JobList.Job = new[] { Job(1, "D4", eComJobType.PrintAndStore), Job(2, "D3", eComJobType.Print), Job(3, "D2", eComJobType.StoredFile), Job(4, "D1", eComJobType.PrintAndStore) };
            // The parameter array is indexed like the job array, so index 3 belongs to job 4, the
            // only job with PaperOutput set; the others stay 0.
            list.JobParaInf.Job = new cJobPara[4];
            list.JobParaInf.Job[3].PaperOutput = 1;

            var history = new cGetJobhistoryListOPData();
            history.JobhistoryList.ArraySize = 4;
            // History entries copy id and kind from the list and reuse its parameter array, so a
            // history read should give the same answer as a list read.
            history.JobhistoryList.JobHistory = Array.ConvertAll(list.JobList.Job, job => new cJobHistory { JobID = job.JobID, KindOfJob = job.KindOfJob });
            history.JobhistoryParaInf.JobHistory = list.JobParaInf.Job;

            var polling = new PollingResource();
            polling.WriteList(list);
            polling.WriteHistory(history);
            return polling;
        }

        [Fact]
        public void ReadListFindsAnActiveJobAsPolled()
        {
            bool exist = false;
            cJob job = Polled().ReadList(new JobInfo { JobID = 1 }, ref exist);

            Assert.True(exist);
            Assert.Equal("D4", job.KindOfJob.JobDetail.DriverJobID);
            Assert.Equal(eComJobType.PrintAndStore, job.KindOfJob.JobType);
            // A plain read applies no rule, so the default send mode set in Job comes back
            // unchanged.
            Assert.Equal(default(eComSendMode), job.KindOfJob.JobDetail.SendMode);
        }

        [Fact]
        public void ReadHistoryMirageFindsAFinishedJob()
        {
            bool exist = false;
            cJobHistory job = Polled().ReadHistoryMirage(new JobInfo { JobID = 2 }, ref exist);

            Assert.True(exist);
            Assert.Equal("D3", job.KindOfJob.JobDetail.DriverJobID);
            Assert.Equal(eComJobType.Print, job.KindOfJob.JobType);
        }

        [Fact]
        public void AJobIdMatchesOnJobIdAndZeroMatchesOnTheDriverJobId()
        {
            PollingResource polling = Polled();
            bool exist = false;

            // Job 1 has driver id D4, so getting job 1 back shows the job id wins over D1; with
            // JobID 0, D1 finds job 4.
            Assert.Equal(1, polling.ReadList(new JobInfo { JobID = 1, DriverJobID = "D1" }, ref exist).JobID);
            Assert.Equal(4, polling.ReadList(new JobInfo { JobID = 0, DriverJobID = "D1" }, ref exist).JobID);
        }

        [Theory]
        [InlineData(1, eComJobType.StoredFile, true)]     // PrintAndStore with no paper output
        [InlineData(2, eComJobType.Print, true)]          // Print gets the combined send mode
        [InlineData(3, eComJobType.StoredFile, false)]    // another type stays as it is
        [InlineData(4, eComJobType.PrintAndStore, false)] // paper output set: left as polled
        public void MirageReadsApplyThePrintPathRule(long jobID, eComJobType jobType, bool combinedSend)
        {
            PollingResource polling = Polled();
            var byJobID = new JobInfo { JobID = jobID };
            // Driver ids run in reverse: jobID 1 gives "D" + 4 = "D4", which is job 1's id in
            // Polled, so both keys must reach the same job.
            var byDriverJobID = new JobInfo { DriverJobID = "D" + (5 - jobID) };
            bool exist = false;
            // The four reads cover list and history with both kinds of key, and each must show the
            // same rewritten kind.
            cKindOfJob[] read =
            {
                polling.ReadListMirage(byJobID, ref exist).KindOfJob,
                polling.ReadListMirage(byDriverJobID, ref exist).KindOfJob,
                polling.ReadHistoryMirage(byJobID, ref exist).KindOfJob,
                polling.ReadHistoryMirage(byDriverJobID, ref exist).KindOfJob,
            };

            foreach (cKindOfJob kind in read)
            {
                Assert.Equal(jobType, kind.JobType);
                Assert.Equal(combinedSend, kind.JobDetail.SendMode == eComSendMode.CreatePrintJob_CreateSndJob);
            }
        }

        [Fact]
        public void AMissOrAReadBeforeAnyWriteFindsAnEmptyJob()
        {
            bool exist = false;
            // A miss returns a default job, so its JobID is 0 and its driver job id is null.
            Assert.Equal(0, Polled().ReadListMirage(new JobInfo { JobID = 9 }, ref exist).JobID);
            Assert.Null(Polled().ReadHistoryMirage(new JobInfo { DriverJobID = "D9" }, ref exist).KindOfJob.JobDetail.DriverJobID);
            Assert.Null(new PollingResource().ReadList(new JobInfo(), ref exist).KindOfJob.JobDetail.DriverJobID);
            Assert.Null(new PollingResource().ReadHistoryMirage(new JobInfo(), ref exist).KindOfJob.JobDetail.DriverJobID);
            // Every read in this test misses, so exist ends false after the last one.
            Assert.False(exist);
        }

        [Fact]
        public void AMirageReadLeavesThePolledJobAsItWas()
        {
            PollingResource polling = Polled();
            bool exist = false;
            polling.ReadListMirage(new JobInfo { JobID = 1 }, ref exist);

            // A plain read after the mirage read still sees PrintAndStore, so the rule works on a
            // copy of the struct and is not written back.
            Assert.Equal(eComJobType.PrintAndStore, polling.ReadList(new JobInfo { JobID = 1 }, ref exist).KindOfJob.JobType);
        }
    }
}
