/*
 * Bridges native print-start notifications into a managed static event. StartReceiver registers
 * one shared callback with four native libraries, and each callback wraps the job id and printer
 * name in PrintStartEventArgs and raises PrintStart. EndReceiver unregisters from the same four
 * libraries. Subscribers should attach to PrintStart before StartReceiver is called.
 */
using System;
using System.Runtime.InteropServices;

namespace jp.dradevio.BT.PSN.PSRcvr
{
	public class PrintStartReceiver
	{
		[DllImport("GEPSNBD.DLL",EntryPoint="BdcBeginNotifyPrint",CharSet=CharSet.Ansi)]
		protected static extern int BdcBeginNotifyPrintGeneric(BdcCallBack bdcntfyprntfunc, int lparam);

        [DllImport("GEPSNBDT.DLL", EntryPoint = "BdcBeginNotifyPrint", CharSet = CharSet.Ansi)]
        protected static extern int BdcBeginNotifyPrintGenericTigris(BdcCallBack bdcntfyprntfunc, int lparam);

        [DllImport("KMPSNBD.DLL",EntryPoint="BdcBeginNotifyPrint",CharSet=CharSet.Ansi)]
		protected static extern int BdcBeginNotifyPrintOwn(BdcCallBack bdcntfyprntfunc, int lparam);

        [DllImport("KMPSNBDT.DLL", EntryPoint = "BdcBeginNotifyPrint", CharSet = CharSet.Ansi)]
        protected static extern int BdcBeginNotifyPrintOwnTigris(BdcCallBack bdcntfyprntfunc, int lparam);

        [DllImport("GEPSNBD.DLL",EntryPoint="BdcEndNotifyPrint",CharSet=CharSet.Ansi)]
		protected static extern int BdcEndNotifyPrintGeneric();

        [DllImport("GEPSNBDT.DLL", EntryPoint = "BdcEndNotifyPrint", CharSet = CharSet.Ansi)]
        protected static extern int BdcEndNotifyPrintGenericTigris();

        [DllImport("KMPSNBD.DLL",EntryPoint="BdcEndNotifyPrint",CharSet=CharSet.Ansi)]
		protected static extern int BdcEndNotifyPrintOwn();

        [DllImport("KMPSNBDT.DLL", EntryPoint = "BdcEndNotifyPrint", CharSet = CharSet.Ansi)]
        protected static extern int BdcEndNotifyPrintOwnTigris();

        /// <summary>
        /// Both strings are marshaled from ANSI character pointers supplied by the native caller.
        /// </summary>
        protected delegate int BdcCallBack([MarshalAs(UnmanagedType.LPStr)]string jobid,[MarshalAs(UnmanagedType.LPStr)]string printername,int lParam);

		public delegate void PrintStartEventHandler(PrintStartEventArgs e);
		public static event PrintStartEventHandler PrintStart;
		/// <summary>
		/// Kept in a static field so the delegate stays reachable while native code holds its
		/// function pointer, since a collected delegate would leave that pointer invalid.
		/// </summary>
		protected static PrintStartReceiver.BdcCallBack callbackfunc;
		protected static int BdcFunc(string jobid,string printername,int lparam){
            PrintStartEventArgs pEv = new PrintStartEventArgs();
			pEv.DriverJobID = jobid;
			pEv.PrinterName = printername;
            OnPrintStart(pEv);

            // Returns 0 to the native caller whether or not any handler ran.
            return 0;
		}

		public static int StartReceiver(){
			int retVal = 0;
			// This single delegate instance is shared by all four registrations.
			callbackfunc = new BdcCallBack(BdcFunc);
			retVal = BdcBeginNotifyPrintOwn(callbackfunc,0);
            retVal = BdcBeginNotifyPrintOwnTigris(callbackfunc, 0);
            retVal = BdcBeginNotifyPrintGeneric(callbackfunc, 0);
            retVal = BdcBeginNotifyPrintGenericTigris(callbackfunc, 0);

            // Each call overwrites retVal, so only the GenericTigris registration's result is
            // returned.
            return retVal;
		}	

		public static int EndReceiver()
		{
			int retVal = 0;
			retVal = BdcEndNotifyPrintOwn();
            retVal = BdcEndNotifyPrintOwnTigris();
            retVal = BdcEndNotifyPrintGeneric();
            retVal = BdcEndNotifyPrintGenericTigris();

			// As in StartReceiver, only the last unregistration's result is returned.
			return retVal;
		}

		protected static void OnPrintStart(PrintStartEventArgs e)
		{
			// The local copy prevents a null invocation if another thread removes the last handler
			// after the check.
			PrintStartEventHandler handler = PrintStart;
			if(handler != null){
				handler(e);
			}
		}
	}
	public class PrintStartEventArgs : EventArgs
	{
		public string DriverJobID;
		public string PrinterName;
	}
}
