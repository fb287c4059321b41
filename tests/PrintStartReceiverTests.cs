/*
 * Checks that PrintStartReceiver turns a print start from any of the four driver notify libraries
 * into one PrintStart event, in call order, while it runs, and raises nothing after EndReceiver.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;
using jp.dradevio.BT.PSN.PSRcvr;
using Xunit;

namespace PrintStatusNotifier.Tests
{
    public class PrintStartReceiverTests
    {
        // The driver starting a print, through each of its four notify libraries' stand-ins.
        [DllImport("GEPSNBD.DLL", EntryPoint = "BdcStartPrint")]
        static extern int StartPrintGeneric(string jobid, string printername);
        [DllImport("GEPSNBDT.DLL", EntryPoint = "BdcStartPrint")]
        static extern int StartPrintGenericTigris(string jobid, string printername);
        [DllImport("KMPSNBD.DLL", EntryPoint = "BdcStartPrint")]
        static extern int StartPrintOwn(string jobid, string printername);
        [DllImport("KMPSNBDT.DLL", EntryPoint = "BdcStartPrint")]
        static extern int StartPrintOwnTigris(string jobid, string printername);

        [Fact]
        public void EachPrintStartRaisesPrintStartUntilEndReceiver()
        {
            var started = new List<string>();
            // Recording id@printer checks both event fields and their order in one list.
            PrintStartReceiver.PrintStartEventHandler handler = e => started.Add(e.DriverJobID + "@" + e.PrinterName);
            PrintStartReceiver.PrintStart += handler;
            try
            {
                // StartReceiver and EndReceiver are expected to return 0.
                Assert.Equal(0, PrintStartReceiver.StartReceiver());
                StartPrintGeneric("J1", "P1");
                StartPrintGenericTigris("J2", "P2");
                StartPrintOwn("J3", "P3");
                StartPrintOwnTigris("J4", "P4");
                Assert.Equal(0, PrintStartReceiver.EndReceiver());

                // These starts come after EndReceiver, so the final list must still hold only J1
                // to J4.
                StartPrintGeneric("J5", "P5");
                StartPrintGenericTigris("J6", "P6");
                StartPrintOwn("J7", "P7");
                StartPrintOwnTigris("J8", "P8");
            }
            finally
            {
                // PrintStart is static, so the handler is removed in finally, even if an assertion
                // fails, to keep it out of later tests.
                PrintStartReceiver.PrintStart -= handler;
            }
            Assert.Equal(new[] { "J1@P1", "J2@P2", "J3@P3", "J4@P4" }, started);
        }
    }
}
