/*
 * Copies the saved "Notification" and "ForwardWindow" integers from a temporary key under
 * HKCU\Software back into the main settings key, then deletes that temporary key. Main calls
 * ResetValue, which checks that both keys exist, reads the values into the static fields through
 * GetIntToReg, and writes them out. DelTempKey runs in finally whether or not the copy succeeded.
 */
using System;
using Microsoft.Win32;
namespace MitaNex
{

	public class PrintStatusNotifierRegistryReset
	{
		private static readonly string RegPath = @"Software\Print Status Notifier";

		private static readonly string _TEMPPATH = @"Software\__Print Status Notifier__temp2";

		private static readonly string Key_TopMost = "ForwardWindow";
		private static readonly string Key_Popup = "Notification";

		/// <summary>
		/// These hold the values read from the temporary key. A value that is missing leaves its
		/// field at 0, so WriteTempValue then writes 0.
		/// </summary>
		private static int ForwordValue = 0;
		private static int notifyValue = 0;
		private static readonly string RegPathRoot = @"Software";
		private static readonly string TempName = @"__Print Status Notifier__temp2";

		/// <summary>
		/// entry
		/// </summary>
		/// <param name="args">
		/// </param>
		[STAThread]
		static void Main(string[] args)
		{
            // Both platform branches do the same reset. Any exception is swallowed so that the
            // cleanup in finally still runs.
            try
            {

				//  OS判定
				if(System.Environment.OSVersion.Platform == PlatformID.Win32NT)
				{
					//	   ユーザーデータのフラグをリセット
					ResetValue();
				}
				else
				{
					//	   ユーザーデータのフラグをリセット
					ResetValue();
				}

			}
			catch(Exception ex)
            {
			}
			finally
			{
				DelTempKey();
			}

		}

		private static void DelTempKey()
		{
			//  レジストリに一時保存したテンポラリキーを削除する

			try
			{
				RegistryKey SoftKey = Registry.CurrentUser.OpenSubKey(RegPathRoot, true);
				if(SoftKey == null)
				{
					//	失敗
					return;
				}

				// Passing false means no exception is thrown if the temporary key is already gone.
				SoftKey.DeleteSubKey(TempName, false);
				SoftKey.Close();
			}
			catch(Exception ex)
			{
			}
		}

		private static void ResetValue()
        {
			// Both the main key and the temporary key must exist, or nothing is written. Main
			// still deletes the temporary key afterwards.
			if(ExistRegistory())
            {
				SetTempValue();
				WriteTempValue();
			}
		}

		private static bool ExistRegistory()
		{
			//  レジストリ環境の確認

			RegistryKey reg = Registry.CurrentUser.OpenSubKey(RegPath, false);
			if(reg == null)
			{
				//  取得失敗
				return false;
			}

			reg.Close();

			reg = Registry.CurrentUser.OpenSubKey(_TEMPPATH, false);
			if(reg == null)
			{
				//  取得失敗
				return false;
			}

			reg.Close();

			return true;
		}

		private static void SetTempValue()
        {
			//  退避ワークからの値を取得

			//  ポップアップ表示
			int from = 0;
			// The same variable is reused for both reads. A failed read leaves its field
			// unchanged.
			if(GetIntToReg(_TEMPPATH, Key_Popup, ref from) == true)
			{
				//    取得
				notifyValue = from;
			}

			//  トップウィンドウ化
			if(GetIntToReg(_TEMPPATH, Key_TopMost, ref from) == true)
            {
				//    取得
				ForwordValue = from;
			}
		}

		private static bool WriteTempValue()
		{
			//   テンポラリの値を書き出す

			RegistryKey reg = Registry.CurrentUser.OpenSubKey(RegPath, true);
			if(reg == null)
			{
				//  取得失敗
				return false;
			}

			// SetValue with an int stores a DWORD, which GetIntToReg's cast can read back.
			reg.SetValue(Key_Popup, notifyValue);

			reg.SetValue(Key_TopMost, ForwordValue);

			reg.Close();

			return true;
		}

		private static bool GetIntToReg(string path, string entry, ref int intvalue)
        {
			RegistryKey reg = Registry.CurrentUser.OpenSubKey(path, false);
			if(reg == null)
			{
				//  取得失敗
				return false;
			}

			bool bResult = false;
			object oval = reg.GetValue(entry);
			if(oval == null)
			{
				//  格納失敗
				bResult = false;
			}
			else
			{
				// The cast requires a DWORD value. Any other stored type throws
				// InvalidCastException, which reaches Main's catch.
				intvalue = (int)oval;
				bResult = true;
			}

			reg.Close();

			return bResult;
		}
	}
}
