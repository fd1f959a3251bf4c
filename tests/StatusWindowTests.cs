/*
 * Builds frmStatus around a clsDDCMonitor as Program does, runs its private refresh timer handler
 * twice by reflection, and then reads the private grids, data set and button. The tests check the
 * main list, the details of the selected row, and which file the OK button touches. Each command
 * comes from a .ddc file with a unique UNC path, so local copies do not collide.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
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
			// The params overload only wraps the commands in a monitor, keeping their order.
			return Show(ddcMonitor);
		}

		private static frmStatus Show(clsDDCMonitor ddcMonitor)
		{
			frmStatus frm = new frmStatus();
			frm.SetMonitorReference(ddcMonitor);
			// Shown before refreshing so the grids have a binding context to bind to.
			frm.Show();
			// Twice, as the timer goes on: the second refresh rebinds the grids to the refilled set.
			for (int i = 0; i < 2; i++)
			{
				// The handler is private and is invoked with a null sender; DoEvents then
				// processes the messages that refresh queued.
				typeof(frmStatus).GetMethod("tmrRefresh_Tick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(frm, new object[] { null, EventArgs.Empty });
				Application.DoEvents();
			}
			return frm;
		}

		private static T Field<T>(frmStatus frm, string sName)
		{
			// A misspelled field name gives a null FieldInfo, and GetValue then throws
			// NullReferenceException.
			return (T)typeof(frmStatus).GetField(sName, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(frm);
		}

		/// <summary>
		/// The details grid's rows as "name=value;".
		/// </summary>
		private static string Details(frmStatus frm)
		{
			DataGrid dgrDetails = Field<DataGrid>(frm, "dgrDetails");
			string sDetails = "";
			// The details grid has nine rows, with the name in column 1 and the value in column 2.
			for (int i = 0; i < 9; i++)
				sDetails += dgrDetails[i, 1] + "=" + dgrDetails[i, 2] + ";";
			return sDetails;
		}

		[Fact]
		public void ShowsARowPerCommandAndTheDetailsOfTheSelectedOne()
		{
			// VERSION=3 appears in the details as 4, following the version rule.
			clsDDCCommand first = DdcFile.Read(DdcFile.UniqueUnc(".doc"), "USERNAME=jan", "VERSION=3");
			clsDDCCommand second = DdcFile.Read(DdcFile.UniqueUnc(".xls"), "USERNAME=piet");
			using (frmStatus frm = Show(first, second))
			{
				DataGrid dgrMain = Field<DataGrid>(frm, "dgrMain");
				// Column 1 of the main grid holds the file name and column 2 the status.
				Assert.Equal(Path.GetFileName(first.LocalPath), dgrMain[0, 1]);
				Assert.Equal("Opened", dgrMain[0, 2]);
				Assert.Equal(Path.GetFileName(second.LocalPath), dgrMain[1, 1]);

				string sDetails = Details(frm);
				// With no row chosen, the details are those of the first row.
				Assert.Contains("Local Path=" + first.LocalPath + ";", sDetails);
				Assert.Contains("Path on Server=" + first.UncPath + ";", sDetails);
				Assert.Contains("Type=Download;", sDetails);
				Assert.Contains("User name=jan;", sDetails);
				Assert.Contains("Version=4;", sDetails);
				Assert.True(Field<Button>(frm, "btnOK").Enabled);
			}
			// An empty monitor leaves the OK button disabled.
			using (frmStatus frm = Show())
			{
				Assert.False(Field<Button>(frm, "btnOK").Enabled);
			}
		}

		[Fact]
		public void ShowsEachFileOfAMultiFileCommandAsTheProgramReadsIt()
		{
			string sSecond = Guid.NewGuid().ToString("N");
			string sMulti = DdcFile.WriteTwoFiles(DdcFile.UniqueUnc(".doc"), @"UNC=\\server\share\docs\" + sSecond + ".xls", "USERNAME=piet");
			string sSingle = DdcFile.Write(DdcFile.Records(DdcFile.UniqueUnc(".ppt"), "end"));
			// The two-file command and the single command together give three monitor entries and
			// three rows.
			clsDDCMonitor ddcMonitor = Program.ReadCommands(new[] { sMulti, sSingle });
			clsDDCCommand[] files = ddcMonitor.Cast<clsDDCCommand>().ToArray();
			using (frmStatus frm = Show(ddcMonitor))
			{
				DataGrid dgrMain = Field<DataGrid>(frm, "dgrMain");
				Assert.Equal(3, Field<DataSet>(frm, "dsMonitor").Tables["MAIN"].Rows.Count);
				Assert.EndsWith(sSecond + ".xls", (string)dgrMain[1, 1]);
				Assert.EndsWith(".ppt", (string)dgrMain[2, 1]);
				// Selecting row 1 shows the second file of the multi-file command, which is also
				// files[1] in monitor order.
				dgrMain.CurrentRowIndex = 1;
				string sDetails = Details(frm);
				Assert.Contains("Local Path=" + files[1].LocalPath + ";", sDetails);
				Assert.Contains("User name=piet;", sDetails);
			}
		}

		[Fact]
		public void TheButtonTouchesTheSelectedWritableFile()
		{
			clsDDCCommand writable = DdcFile.Read(DdcFile.UniqueUnc(".doc"));
			clsDDCCommand readOnly = DdcFile.Read(DdcFile.UniqueUnc(".doc"), "READONLY=1");
			// An old write time makes a touch by the button easy to see.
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
			// The writable file was touched within the last minute, while the read-only one keeps
			// the old time.
			Assert.True(DateTime.Now - File.GetLastWriteTime(writable.LocalPath) < TimeSpan.FromMinutes(1));
			Assert.Equal(old, File.GetLastWriteTime(readOnly.LocalPath));
			File.Delete(writable.LocalPath);
			File.Delete(readOnly.LocalPath);

			// Sorted by file name, the first row shown is the second command's file.
			string sId = Guid.NewGuid().ToString("N");
			// The names start with z and then a, so sorting by FILENAME puts the second command's
			// file in row 0.
			clsDDCCommand[] sorted = { DdcFile.Read(@"UNC=\\server\share\docs\z" + sId + ".doc"), DdcFile.Read(@"UNC=\\server\share\docs\a" + sId + ".doc") };
			foreach (clsDDCCommand cmd in sorted)
			{
				// No CreateDirectory is needed here, because the docs folder was created for the
				// files above.
				File.WriteAllText(cmd.LocalPath, "doc");
				File.SetLastWriteTime(cmd.LocalPath, old);
			}
			using (frmStatus frm = Show(sorted))
			{
				DataGrid dgrMain = Field<DataGrid>(frm, "dgrMain");
				((DataView)((CurrencyManager)dgrMain.BindingContext[Field<DataSet>(frm, "dsMonitor"), "MAIN"]).List).Sort = "FILENAME";
				dgrMain.CurrentRowIndex = 0;
				Field<Button>(frm, "btnOK").PerformClick();
			}
			// The button acted on the command behind the sorted row, not on monitor entry 0.
			Assert.Equal(old, File.GetLastWriteTime(sorted[0].LocalPath));
			Assert.True(DateTime.Now - File.GetLastWriteTime(sorted[1].LocalPath) < TimeSpan.FromMinutes(1));
			File.Delete(sorted[0].LocalPath);
			File.Delete(sorted[1].LocalPath);
		}
	}
}
