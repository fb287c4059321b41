/*
 * Copies two integer settings from the current user's registry key into a separate temporary key.
 * Main calls BackupRegistryValues, which acts only when the source key exists. It first reads the
 * values into static fields and then writes those fields to the temporary key, so the read must
 * come before the write. Main catches and discards any exception thrown along the way.
 */
using System;
using Microsoft.Win32;

namespace GPSNConverterV1toV3Start
{
    public class SettingsMigrator
    {
        private static readonly string RegPath = @"Software\Print Status Notifier";
        private static readonly string _TEMPPATH = @"Software\__Print Status Notifier__temp2";
        private static readonly string Key_TopMost = @"ForwardWindow";
        private static readonly string Key_Popup = @"Notification";

        /// <summary>
        /// Both fields start at 0, so a value missing from the source key is written to the
        /// temporary key as 0.
        /// </summary>
        private static int ForwordValue = 0;
        private static int notifyValue = 0;

        public SettingsMigrator()
        {
        }

        [STAThread]
        static void Main(string[] args)
        {
            try
            {
                if (Environment.OSVersion.Platform == PlatformID.Win32NT)
                {
                    BackupRegistryValues();
                }
                else
                {
                    BackupRegistryValues();
                }
            }
            catch (System.Exception)
            {
            }
        }

        static private void BackupRegistryValues()
        {
            if (ExistRegistory())
            {
                SetOriginalValue();
                WriteTempValue();
            }
        }

        static private bool ExistRegistory()
        {
            bool exist = false;

            RegistryKey reg = Registry.CurrentUser.OpenSubKey(RegPath, false);
            if (reg != null)
            {
                exist = true;
                reg.Close();
            }
            return exist;
        }
        static private void SetOriginalValue()
        {
            // The same variable is reused for both reads, but each field is assigned only when its
            // own read succeeds.
            int intvalue = 0;

            if (GetIntToReg(RegPath, Key_Popup, ref intvalue))
                notifyValue = intvalue;
            if (GetIntToReg(RegPath, Key_TopMost, ref intvalue))
                ForwordValue = intvalue;
        }
        static private bool WriteTempValue()
        {
            // CreateSubKey also opens the temporary key if it already exists, so any earlier
            // values there are overwritten.
            RegistryKey reg = Registry.CurrentUser.CreateSubKey(_TEMPPATH);
            if (reg == null)
                return false;

            reg.SetValue(Key_Popup, notifyValue);
            reg.SetValue(Key_TopMost, ForwordValue);

            reg.Close();
            return true;
        }

        static private bool GetIntToReg(string path, string entry, ref int intvalue)
        {
            RegistryKey key = Registry.CurrentUser.OpenSubKey(path, false);
            // When the key is absent, the method returns false and leaves intvalue unchanged.
            if (key == null)
                return false;

            bool bret = false;
            object obj = key.GetValue(entry);

            if (obj == null)
            {
                bret = false;
            }
            else
            {
                // The unboxing cast needs a DWORD value. Any other stored type throws
                // InvalidCastException, which reaches Main's catch before anything is written to
                // the temporary key.
                intvalue = (int)obj;
                bret = true;
            }
            key.Close();
            return bret;
        }

    }
}
