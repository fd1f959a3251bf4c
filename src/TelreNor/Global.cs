using System;
using System.IO;
using System.Reflection;
using Microsoft.Win32;

namespace TelreNor
{
	[System.Runtime.InteropServices.ComVisible(false)]
	public static class Global
	{
		internal const string SETTINGS_KEY = @"Software\Dorneno\Settings";

		private static string m_sTempPath;
		public static string TempPath
		{
			get
			{
				if (m_sTempPath == null)
				{
					// Lazily resolved once and cached; a configured DDCTempPath that can't be
					// created falls back to the system temp folder. The null check isn't locked,
					// so concurrent first reads may each resolve it.
					string sTempPath = (string)GetSetting("DDCTempPath", Path.GetTempPath());
					if (!TryCreateDirectory(sTempPath))
					{
						// Could not use the path on the system
						sTempPath = Path.GetTempPath();
					}
					m_sTempPath = sTempPath;
				}

				return m_sTempPath;
			}
		}

		/// <summary>
		/// Read values from global registry settings
		/// </summary>
		public static object GetSetting(string sName, object oDefaultValue)
		{
			object value = null;

			try
			{
				// Allow settings in HKCU to override the HKLM, might be present in RDS environments
				using (RegistryKey masterkey = Registry.CurrentUser.OpenSubKey(SETTINGS_KEY))
				{
					if (masterkey != null)
					{
						// A null from HKCU falls through to HKLM, so a per-user value overrides
						// the machine-wide one.
						value = masterkey.GetValue(sName, null);
						if (value != null)
						{
							return value;
						}
					}
				}

				using (RegistryKey masterkey = Registry.LocalMachine.OpenSubKey(SETTINGS_KEY))
				{
					if (masterkey != null)
					{
						value = masterkey.GetValue(sName, null);
						if (value != null)
						{
							return value;
						}
					}
				}
			}
			catch (Exception e)
			{
				clsDDCTrace.LogError("Global.GetSetting", e);
			}

			// Settings key not present or item cannot be found
			return oDefaultValue;
		}

		/// <summary>
		/// Generate a temporary filename
		/// </summary>
		/// <returns>path of the generated file</returns>
		public static string GetTempFileName()
		{
			return GetTempFileName("tmp");
		}

		/// <summary>
		/// Generate a temporary filename with a specific extension (e.g. pdf)
		/// </summary>
		/// <param name="sExtension">the extension to use</param>
		/// <returns>path of the generated file</returns>
		public static string GetTempFileName(string sExtension)
		{
			if (string.IsNullOrEmpty(sExtension))
			{
				sExtension = "tmp";
			}
			else if (sExtension[0] == '.')
			{
				// Only one leading dot is removed, so ".pdf" and "pdf" give the same name.
				sExtension = sExtension.Substring(1);
			}

			// Format "N" gives 32 hex digits with no dashes, so names look like "3f2a…9c.pdf".
			string sFileName = string.Format("{0:N}.{1}", Guid.NewGuid(), sExtension);

			return Path.Combine(TempPath, sFileName);
		}

		/// <summary>
		/// Format lock error to a human readable message
		/// </summary>
		/// <param name="sFilePath">The file path the lock failed on.</param>
		/// <param name="sLockResult">The lock result.</param>
		public static string FormatLockError(string sFilePath, string sLockResult)
		{
			try
			{
				string sFileName = Path.GetFileName(sFilePath);
				string sErrMsg = string.Empty;
				System.Resources.ResourceManager rm = new System.Resources.ResourceManager("TelreNor.General", typeof(Global).Assembly);
				System.Globalization.CultureInfo ci = System.Threading.Thread.CurrentThread.CurrentCulture;
				// Substring test, so any language code found inside "nl|en|de" counts as
				// supported; others fall back to English resources.
				if ("nl|en|de".IndexOf(ci.TwoLetterISOLanguageName) < 0)
				{
					ci = System.Globalization.CultureInfo.CreateSpecificCulture("en");
				}

				// The display text is the last '|'-separated field, so "X|jan" yields "jan"; with
				// no '|' the whole result is used.
				string[] sSplit = sLockResult.Split('|');
				// Only the exact result "FAILED" selects lockfailed; every other result is treated
				// as held by another user. %1 is the file name, %2 the split field.
				sErrMsg = rm.GetString(sLockResult == "FAILED" ? "lockfailed" : "lockotheruser", ci).Replace("%1", sFileName).Replace("%2", sSplit[sSplit.Length - 1]);

				sErrMsg = (sErrMsg + " " + rm.GetString("saveotherloc", ci));

				return sErrMsg;

			}
			catch (Exception ex)
			{
				// Any failure here, such as a missing resource or a null lock result, is logged
				// and turns into a null return.
				clsDDCTrace.LogError("Global.FormatLockError", ex);
			}

			return null;
		}

		public static bool TryCreateDirectory(string sPath)
		{
			try
			{
				if (sPath != null)
				{
					if (!Directory.Exists(sPath))
					{
						Directory.CreateDirectory(sPath);
					}

					return true;
				}
			}
			catch (Exception ex)
			{
				clsDDCTrace.LogError("Global.TryCreateDirectory", ex);
			}

			return false;
		}
	}
}
