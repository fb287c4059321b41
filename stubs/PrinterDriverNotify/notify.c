/* Stand-in for the printer driver's notify libraries GEPSNBD.DLL, GEPSNBDT.DLL, KMPSNBD.DLL and
   KMPSNBDT.DLL (native code of the driver, not available here). gcc builds this file into four
   shared libraries with exactly those names, each keeping its own callback.
   BdcStartPrint stands for the driver starting a print: it calls the kept callback with the job id
   and printer name it is given, and returns -1 when no callback is kept. */

typedef int (*BdcCallBack)(const char *jobid, const char *printername, int lParam);

static BdcCallBack callback;
static int callbackParam;

int BdcBeginNotifyPrint(BdcCallBack bdcntfyprntfunc, int lparam)
{
	callback = bdcntfyprntfunc;
	callbackParam = lparam;
	return 0;
}

int BdcEndNotifyPrint(void)
{
	callback = 0;
	return 0;
}

int BdcStartPrint(const char *jobid, const char *printername)
{
	if (callback == 0)
		return -1;
	return callback(jobid, printername, callbackParam);
}
