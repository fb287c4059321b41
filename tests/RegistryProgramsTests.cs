/*
 * Checks, through HKEY_CURRENT_USER, how the backup program copies Notification and ForwardWindow
 * from the tool key into the backup key and how the restore program copies them back and deletes
 * the backup key. A value the source lacks is written as 0. Each test sets up the keys, runs one
 * program to its end and reads the results.
 */
using System;
using System.Diagnostics;
using System.IO;
using Microsoft.Win32;
using Xunit;

namespace PrintStatusNotifier.Tests
{
    /// <summary>
    /// Runs the built backup (GPSNConverterV1toV3Start.exe) and restore (MitaNex.exe) programs
    /// with mono against the current user's registry, as users start them.
    /// </summary>
    public class RegistryProgramsTests : IDisposable
    {
        const string ToolPath = @"Software\Print Status Notifier";
        const string BackupPath = @"Software\__Print Status Notifier__temp2";

        public RegistryProgramsTests()
        {
            // xUnit makes a new instance per test, so clearing here too removes keys a run left
            // behind when it stopped before Dispose.
            Dispose();
        }

        public void Dispose()
        {
            // Passing false makes deleting an absent key a no-op instead of an error.
            Registry.CurrentUser.DeleteSubKey(ToolPath, false);
            Registry.CurrentUser.DeleteSubKey(BackupPath, false);
        }

        static void Run(string exe)
        {
            // The path is quoted so a base directory with spaces stays one argument; each run must
            // exit with code 0.
            var start = new ProcessStartInfo("mono", '"' + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, exe) + '"') { UseShellExecute = false };
            using (Process process = Process.Start(start))
            {
                process.WaitForExit();
                Assert.Equal(0, process.ExitCode);
            }
        }

        static void Set(string path, string name, object value)
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(path))
                key.SetValue(name, value);
        }

        static object Get(string path, string name)
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(path))
                return key == null ? "no key" : key.GetValue(name);
        }

        [Fact]
        public void BackupCopiesBothValuesIntoTheBackupKey()
        {
            // An int passed to SetValue is stored as a DWORD, the kind the programs copy.
            Set(ToolPath, "Notification", 1);
            Set(ToolPath, "ForwardWindow", 7);

            Run("GPSNConverterV1toV3Start.exe");

            Assert.Equal(1, Get(BackupPath, "Notification"));
            Assert.Equal(7, Get(BackupPath, "ForwardWindow"));
        }

        [Fact]
        public void RestoreCopiesBothValuesBackAndDeletesTheBackupKey()
        {
            Set(ToolPath, "Notification", 0);
            Set(ToolPath, "ForwardWindow", 0);
            Set(BackupPath, "Notification", 1);
            Set(BackupPath, "ForwardWindow", 7);

            Run("MitaNex.exe");

            Assert.Equal(1, Get(ToolPath, "Notification"));
            Assert.Equal(7, Get(ToolPath, "ForwardWindow"));
            Assert.Equal("no key", Get(BackupPath, "Notification"));
        }

        [Fact]
        public void AValueTheSourceLacksWritesZero()
        {
            Set(ToolPath, "Notification", 1);
            Run("GPSNConverterV1toV3Start.exe");
            Assert.Equal(1, Get(BackupPath, "Notification"));
            // ForwardWindow was never set in the tool key, so the backup writes 0 for it.
            Assert.Equal(0, Get(BackupPath, "ForwardWindow"));

            // With only ForwardWindow in the backup, the restore overwrites Notification's 1 with
            // 0.
            Registry.CurrentUser.DeleteSubKey(BackupPath);
            Set(BackupPath, "ForwardWindow", 5);
            Run("MitaNex.exe");
            Assert.Equal(0, Get(ToolPath, "Notification"));
            Assert.Equal(5, Get(ToolPath, "ForwardWindow"));
        }

        [Fact]
        public void BackupWritesNothingWhenTheToolKeyIsMissing()
        {
            // The constructor cleared both keys, so the backup has nothing to copy and creates no
            // key.
            Run("GPSNConverterV1toV3Start.exe");

            Assert.Equal("no key", Get(BackupPath, "Notification"));
        }

        [Fact]
        public void RestoreDeletesTheBackupKeyEvenWhenItRestoresNothing()
        {
            Set(BackupPath, "Notification", 1);

            Run("MitaNex.exe");

            Assert.Equal("no key", Get(BackupPath, "Notification"));
            // The restore does not create the tool key when it restores nothing.
            Assert.Equal("no key", Get(ToolPath, "Notification"));
        }

        [Fact]
        public void AValueThatIsNotADwordEndsTheRestoreBeforeAnythingIsWritten()
        {
            Set(ToolPath, "Notification", 3);
            Set(ToolPath, "ForwardWindow", 4);
            // A string value is stored as REG_SZ, not a DWORD, so the restore stops before writing
            // either value, yet still deletes the backup key and exits with 0.
            Set(BackupPath, "Notification", "1");
            Set(BackupPath, "ForwardWindow", 7);

            Run("MitaNex.exe");

            Assert.Equal(3, Get(ToolPath, "Notification"));
            Assert.Equal(4, Get(ToolPath, "ForwardWindow"));
            Assert.Equal("no key", Get(BackupPath, "Notification"));
        }
    }
}
