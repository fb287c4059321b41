/*
 * Holds the latest polled job-history and active-job snapshots and lets callers find one job in
 * each by job ID or driver job ID. A poller replaces a snapshot whole through WriteHistory or
 * WriteList, while readers search it under a reader lock. Each snapshot has its own lock, so
 * history and list access never block each other. The Mirage readers also rewrite a found job's
 * type and send mode when its parameter entry shows no paper output.
 */
using System.Threading;
using DRADEVIO.OpenApiSDKv3.Outer.Struct;

namespace PSNv3
{
	public class PollingResource
	{
		/// <summary>
		/// Lock wait in milliseconds, used by every acquire in this class.
		/// </summary>
		private int timeout = 3000;
		private ReaderWriterLock rwLockHistory = new ReaderWriterLock();
		private ReaderWriterLock rwLockList = new ReaderWriterLock();
		
		/// <summary>
		/// Readers index JobhistoryList.JobHistory and JobhistoryParaInf.JobHistory with the same
		/// i, so the two arrays are expected to line up entry for entry.
		/// </summary>
		private cGetJobhistoryListOPData jobHistoryListPolling = new cGetJobhistoryListOPData();
		private cGetJobListOPData activeJobListPolling = new cGetJobListOPData();

		
		public PollingResource()
		{
		}

		/// <summary>
		/// Returns the first history entry matching jobInfo, or a new cJobHistory when none
		/// matches. exist is only ever set to true, so callers must clear it first to detect a
		/// miss.
		/// </summary>
		public cJobHistory ReadHistoryMirage( JobInfo jobInfo, ref bool exist )
		{
			cJobHistory jobHistory = new cJobHistory();
			try
			{
				rwLockHistory.AcquireReaderLock(timeout);

				for (int i = 0; i < jobHistoryListPolling.JobhistoryList.ArraySize; ++i)
				{
					// A nonzero JobID selects matching by JobID; zero falls back to DriverJobID,
					// so a job without a JobID can still be found.
					if ( jobInfo.JobID != 0 )
					{
						if ( jobHistoryListPolling.JobhistoryList.JobHistory[i].JobID == jobInfo.JobID )
						{
							jobHistory = jobHistoryListPolling.JobhistoryList.JobHistory[i];
							exist = true;

							// PathPreferDecision===>
							if (jobHistoryListPolling.JobhistoryParaInf.JobHistory[i].PaperOutput != 0)
							{
								// When paper output is recorded for this entry, the job is
								// returned without any rewrite.
								break;
							}
							// Example: a PrintAndStore entry with zero PaperOutput comes back as
							// StoredFile with send mode CreatePrintJob_CreateSndJob.
							if (jobHistory.KindOfJob.JobType == eComJobType.PrintAndStore)
							{
								jobHistory.KindOfJob.JobType = eComJobType.StoredFile;
								jobHistory.KindOfJob.JobDetail.SendMode = eComSendMode.CreatePrintJob_CreateSndJob;
								break;
							}
							// Job types other than Print and PrintAndStore keep their fields as
							// found.
							if (jobHistory.KindOfJob.JobType != eComJobType.Print)
							{
								break;
							}
							jobHistory.KindOfJob.JobDetail.SendMode = eComSendMode.CreatePrintJob_CreateSndJob;
							break;
							// <===PathPreferDecision
						}
					}
					else
					{
						if ( jobHistoryListPolling.JobhistoryList.JobHistory[i].KindOfJob.JobDetail.DriverJobID == jobInfo.DriverJobID )
						{
							jobHistory = jobHistoryListPolling.JobhistoryList.JobHistory[i];
							exist = true;

							// PathPreferDecision===>
							if (jobHistoryListPolling.JobhistoryParaInf.JobHistory[i].PaperOutput != 0)
							{
								break;
							}
							if (jobHistory.KindOfJob.JobType == eComJobType.PrintAndStore)
							{
								jobHistory.KindOfJob.JobType = eComJobType.StoredFile;
								jobHistory.KindOfJob.JobDetail.SendMode = eComSendMode.CreatePrintJob_CreateSndJob;
								break;
							}
							if (jobHistory.KindOfJob.JobType != eComJobType.Print)
							{
								break;
							}
							jobHistory.KindOfJob.JobDetail.SendMode = eComSendMode.CreatePrintJob_CreateSndJob;
							break;
							// <===PathPreferDecision
						}
					}
				}
			}
			finally
			{
				rwLockHistory.ReleaseReaderLock();
			}

			return jobHistory;
		}
		
		public void WriteHistory(cGetJobhistoryListOPData history)
		{
			try
			{
				rwLockHistory.AcquireWriterLock(timeout);

				// The whole reference is swapped, so a reader sees either the old snapshot or the
				// new one in full.
				jobHistoryListPolling = history;
			}
			finally
			{
				rwLockHistory.ReleaseWriterLock();
			}
		}

		/// <summary>
		/// Same lookup as ReadListMirage over the active job list, but returns the matched job
		/// without the type or send-mode rewrite.
		/// </summary>
		public cJob ReadList( JobInfo jobInfo, ref bool exist )
		{
			cJob job = new cJob();
			try
			{
				rwLockList.AcquireReaderLock(timeout);

				for ( int i = 0; i < activeJobListPolling.JobList.ArraySize; ++i )
				{
					if ( jobInfo.JobID != 0 )
					{
						if ( activeJobListPolling.JobList.Job[i].JobID == jobInfo.JobID )
						{
							job = activeJobListPolling.JobList.Job[i];
							exist = true;
							break;
						}
					}
					else
					{
						if ( activeJobListPolling.JobList.Job[i].KindOfJob.JobDetail.DriverJobID == jobInfo.DriverJobID )
						{
							job = activeJobListPolling.JobList.Job[i];
							exist = true;
							break;
						}
					}
				}
			}
			finally
			{
				rwLockList.ReleaseReaderLock();
			}

			return job;
		}

		/// <summary>
		/// Active-list counterpart of ReadHistoryMirage, using JobParaInf.Job[i].PaperOutput for
		/// the same rewrite rules.
		/// </summary>
		public cJob ReadListMirage( JobInfo jobInfo, ref bool exist )
		{
			cJob job = new cJob();
			try
			{
				rwLockList.AcquireReaderLock(timeout);

				for ( int i = 0; i < activeJobListPolling.JobList.ArraySize; ++i )
				{
					if ( jobInfo.JobID != 0 )
					{
						if ( activeJobListPolling.JobList.Job[i].JobID == jobInfo.JobID )
						{
							job = activeJobListPolling.JobList.Job[i];
							exist = true;

							// PathPreferDecision===>
							if (activeJobListPolling.JobParaInf.Job[i].PaperOutput != 0)
							{
								break;	
							}
							if (job.KindOfJob.JobType == eComJobType.PrintAndStore)
							{
								job.KindOfJob.JobType = eComJobType.StoredFile;
								job.KindOfJob.JobDetail.SendMode = eComSendMode.CreatePrintJob_CreateSndJob;
								break;
							}
							if (job.KindOfJob.JobType != eComJobType.Print)
							{
								break;
							}
							job.KindOfJob.JobDetail.SendMode = eComSendMode.CreatePrintJob_CreateSndJob;
							break;
							// <===PathPreferDecision
						}
					}
					else
					{
						if ( activeJobListPolling.JobList.Job[i].KindOfJob.JobDetail.DriverJobID == jobInfo.DriverJobID )
						{
							job = activeJobListPolling.JobList.Job[i];
							exist = true;

							// PathPreferDecision===>
							if (activeJobListPolling.JobParaInf.Job[i].PaperOutput != 0)
							{
								break;	
							}
							if (job.KindOfJob.JobType == eComJobType.PrintAndStore)
							{
								job.KindOfJob.JobType = eComJobType.StoredFile;
								job.KindOfJob.JobDetail.SendMode = eComSendMode.CreatePrintJob_CreateSndJob;
								break;
							}
							if (job.KindOfJob.JobType != eComJobType.Print)
							{
								break;
							}
							job.KindOfJob.JobDetail.SendMode = eComSendMode.CreatePrintJob_CreateSndJob;
							break;
							// <===PathPreferDecision
						}
					}
				}
			}
			finally
			{
				rwLockList.ReleaseReaderLock();
			}

			return job;
		}

		/// <summary>
		/// Replaces the active job snapshot under the writer lock, so ReadList and ReadListMirage
		/// wait until the swap is done.
		/// </summary>
		public void WriteList(cGetJobListOPData list)
		{
			try
			{
				rwLockList.AcquireWriterLock(timeout);

				activeJobListPolling = list;
			}
			finally
			{
				rwLockList.ReleaseWriterLock();
			}
		}
	}
}
