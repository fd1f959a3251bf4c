using System;
using System.Data;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using TelreNor;
using Xunit;

namespace TelreNor.Tests
{
	/// <summary>
	/// The status window as Program creates it, refreshed as its timer does.
	/// </summary>
	public class StatusWindowTests
	{
		private static frmStatus Show(params clsDDCCommand[] commands)
		{
			clsDDCMonitor ddcMonitor = new clsDDCMonitor();
			foreach (clsDDCCommand cmd in commands)
				ddcMonitor.Add(cmd);
			frmStatus frm = new frmStatus();
			frm.SetMonitorReference(ddcMonitor);
			frm.Show();
			// Twice, as the timer goes on: the second refresh rebinds the grids to the refilled set.
			for (int i = 0; i < 2; i++)
			{
				typeof(frmStatus).GetMethod("tmrRefresh_Tick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(frm, new object[] { null, EventArgs.Empty });
				Application.DoEvents();
			}
			return frm;
		}

		private static T Field<T>(frmStatus frm, string sName)
		{
			return (T)typeof(frmStatus).GetField(sName, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(frm);
		}

		[Fact]
		public void ShowsARowPerCommandAndTheDetailsOfTheSelectedOne()
		{
			clsDDCCommand first = DdcFile.Read(DdcFile.UniqueUnc(".doc"), "USERNAME=jan", "VERSION=3");
			clsDDCCommand second = DdcFile.Read(DdcFile.UniqueUnc(".xls"), "USERNAME=piet");
			using (frmStatus frm = Show(first, second))
			{
				DataGrid dgrMain = Field<DataGrid>(frm, "dgrMain");
				DataGrid dgrDetails = Field<DataGrid>(frm, "dgrDetails");
				Assert.Equal(Path.GetFileName(first.LocalPath), dgrMain[0, 1]);
				Assert.Equal("Opened", dgrMain[0, 2]);
				Assert.Equal(Path.GetFileName(second.LocalPath), dgrMain[1, 1]);

				string sDetails = "";
				for (int i = 0; i < 9; i++)
					sDetails += dgrDetails[i, 1] + "=" + dgrDetails[i, 2] + ";";
				Assert.Contains("Local Path=" + first.LocalPath + ";", sDetails);
				Assert.Contains("Path on Server=" + first.UncPath + ";", sDetails);
				Assert.Contains("Type=Download;", sDetails);
				Assert.Contains("User name=jan;", sDetails);
				Assert.Contains("Version=4;", sDetails);
				Assert.True(Field<Button>(frm, "btnOK").Enabled);
			}
			using (frmStatus frm = Show())
			{
				Assert.False(Field<Button>(frm, "btnOK").Enabled);
			}
		}

		[Fact]
		public void TheButtonTouchesTheSelectedWritableFile()
		{
			clsDDCCommand writable = DdcFile.Read(DdcFile.UniqueUnc(".doc"));
			clsDDCCommand readOnly = DdcFile.Read(DdcFile.UniqueUnc(".doc"), "READONLY=1");
			DateTime old = new DateTime(2020, 1, 1);
			foreach (clsDDCCommand cmd in new[] { writable, readOnly })
			{
				Directory.CreateDirectory(Path.GetDirectoryName(cmd.LocalPath));
				File.WriteAllText(cmd.LocalPath, "doc");
				File.SetLastWriteTime(cmd.LocalPath, old);
				using (frmStatus frm = Show(cmd))
				{
					Field<Button>(frm, "btnOK").PerformClick();
				}
			}
			Assert.True(DateTime.Now - File.GetLastWriteTime(writable.LocalPath) < TimeSpan.FromMinutes(1));
			Assert.Equal(old, File.GetLastWriteTime(readOnly.LocalPath));
			File.Delete(writable.LocalPath);
			File.Delete(readOnly.LocalPath);
		}
	}
}
