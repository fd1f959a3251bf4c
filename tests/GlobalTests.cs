/*
 * Exercises the Global helpers: lock error text, registry lookup, temp file names, and trace
 * output to a dated log. Settings values are written under the same key in HKCU and HKLM and
 * removed in finally blocks, so writing to HKLM needs the rights to do so.
 */
using System;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using Microsoft.Win32;
using TelreNor;
using Xunit;

namespace TelreNor.Tests
{
	public class GlobalTests
	{
		private const string SETTINGS_KEY = @"Software\Dorneno\Settings";

		[Fact]
		public void FormatLockErrorGivesTheMessageForTheLockResult()
		{
			// "FAILED" gives the failure text, text after '|' names the user who holds the lock,
			// and a null result gives null; only the file name part of the path is used.
			Assert.Equal("Locking report.doc failed. Save it to another location.", Global.FormatLockError("/data/docs/report.doc", "FAILED"));
			Assert.Equal("report.doc is locked by jan. Save it to another location.", Global.FormatLockError("/data/docs/report.doc", "X|jan"));
			Assert.Null(Global.FormatLockError("/data/docs/report.doc", null));
		}

		[Fact]
		public void GetSettingTakesTheUserValueOverTheMachineValue()
		{
			using (RegistryKey user = Registry.CurrentUser.CreateSubKey(SETTINGS_KEY))
			using (RegistryKey machine = Registry.LocalMachine.CreateSubKey(SETTINGS_KEY))
			{
				try
				{
					user.SetValue("TestSetting", "user");
					machine.SetValue("TestSetting", "machine");
					// The user value comes first; the machine value is seen only after the user
					// value is deleted, and the default only after both are gone.
					Assert.Equal("user", Global.GetSetting("TestSetting", "default"));
					user.DeleteValue("TestSetting");
					Assert.Equal("machine", Global.GetSetting("TestSetting", "default"));
					machine.DeleteValue("TestSetting");
					Assert.Equal("default", Global.GetSetting("TestSetting", "default"));
				}
				finally
				{
					// The false argument stops DeleteValue throwing for a value the test has
					// already removed.
					user.DeleteValue("TestSetting", false);
					machine.DeleteValue("TestSetting", false);
				}
			}
		}

		[Fact]
		public void GetTempFileNameGivesAHexNameInTempPath()
		{
			// The extension is given with and without its dot, and both give ".pdf" after a
			// 32-character lower-case hex name.
			foreach (string sExtension in new[] { ".pdf", "pdf" })
			{
				string sName = Global.GetTempFileName(sExtension);
				Assert.Equal(Path.Combine(Global.TempPath, Path.GetFileName(sName)), sName);
				Assert.Matches(new Regex("^[0-9a-f]{32}\\.pdf$"), Path.GetFileName(sName));
			}
			// A null directory gives false instead of an exception.
			Assert.False(Global.TryCreateDirectory(null));
		}

		[Fact]
		public void TraceAppendsToTheDatedLogFile()
		{
			FieldInfo traceFile = typeof(clsDDCTrace).GetField("m_sTraceFile", BindingFlags.NonPublic | BindingFlags.Static);
			string sFolder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(sFolder);
			using (RegistryKey machine = Registry.LocalMachine.CreateSubKey(SETTINGS_KEY))
			{
				try
				{
					machine.SetValue("DDCLogFile", Path.Combine(sFolder, "ddc.log"));
					// The private trace-file field is set to "-1" before Trace and again
					// afterwards; with DDCLogFile naming ddc.log, the test expects the entry in
					// ddc_<yyyyMMdd>.log in the same folder.
					traceFile.SetValue(null, "-1");
					clsDDCTrace.Trace("TestFunction", "TestEvent", "TestData");
				}
				finally
				{
					machine.DeleteValue("DDCLogFile", false);
					traceFile.SetValue(null, "-1");
				}
			}

			string sLog = File.ReadAllText(Path.Combine(sFolder, "ddc_" + DateTime.Today.ToString("yyyyMMdd") + ".log"));
			Directory.Delete(sFolder, true);
			Assert.Contains("TestFunction", sLog);
			// Labels and values are separated by tabs in the log entry.
			Assert.Contains("Event\tTestEvent", sLog);
			Assert.Contains("Data \tTestData", sLog);
		}
	}
}
