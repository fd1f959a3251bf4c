/*
 * Reading a command with an ITEM closes the tab windows that show that item. The windows come from
 * a tab-separated list named by the USER32_WINDOWS environment variable, one window per line:
 * handle, parent, class and title. CheckLockStatus reports a lock change only once, and never for
 * a read-only command.
 */
using System;
using System.IO;
using System.Linq;
using TelreNor;
using Xunit;

namespace TelreNor.Tests
{
	/// <summary>
	/// The browser tabs a command closes, on the desktop of the user32 stand-in, and the lock check.
	/// </summary>
	public class DesktopTests
	{
		[Fact]
		public void ReadingACommandWithAnItemClosesItsBrowserTabs()
		{
			string sWindows = Path.GetTempFileName();
			// Only 101 and 104 go: both show item.aspx or item.asp with I=ABC1 under the frame,
			// the second one level down below a Frame Tab. 102 shows another page, and 201 sits
			// under a Notepad window.
			File.WriteAllLines(sWindows, new[] {
				"100\t0\tIEFrame\tBrowser",
				"101\t100\tTabWindowClass\thttp://web1/dms/item.aspx?I=ABC1",
				"102\t100\tTabWindowClass\thttp://web1/dms/other.aspx",
				"103\t100\tFrame Tab\t",
				"104\t103\tTabWindowClass\thttp://web1/dms/item.asp?I=ABC1",
				"200\t0\tNotepad\tEditor",
				"201\t200\tTabWindowClass\thttp://web1/dms/item.aspx?I=ABC1" });
			// Set before the command is read, and cleared in finally so no other test finds the
			// list.
			Environment.SetEnvironmentVariable("USER32_WINDOWS", sWindows);
			try
			{
				DdcFile.Read("ITEM=ABC1");
			}
			finally
			{
				Environment.SetEnvironmentVariable("USER32_WINDOWS", null);
			}

			// The first column is the window handle, so this lists the windows left after the
			// read.
			string[] left = File.ReadAllLines(sWindows).Select(l => l.Split('\t')[0]).ToArray();
			File.Delete(sWindows);
			Assert.Equal(new[] { "100", "102", "103", "200", "201" }, left);
		}

		[Fact]
		public void CheckLockStatusReportsAChangeOnce()
		{
			clsDDCCommand cmd = DdcFile.Read(DdcFile.UniqueUnc(".doc"), "USELOCK=1", "ITEM=ABC1");
			clsDDCCommand readOnly = DdcFile.Read(DdcFile.UniqueUnc(".doc"), "USELOCK=1", "ITEM=ABC1", "READONLY=1");
			Directory.CreateDirectory(Path.GetDirectoryName(cmd.LocalPath));
			File.WriteAllText(cmd.LocalPath, "doc");
			File.WriteAllText(readOnly.LocalPath, "doc");

			// FileShare.None holds both files open exclusively, so each one reads as locked.
			using (new FileStream(cmd.LocalPath, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
			using (new FileStream(readOnly.LocalPath, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
			{
				Assert.True(cmd.CheckLockStatus());
				// The second call finds no change since the first and returns false.
				Assert.False(cmd.CheckLockStatus());
				Assert.StartsWith("Locked, ", cmd.GetStatus());
				// The read-only command reports no change even though its file is locked the same
				// way.
				Assert.False(readOnly.CheckLockStatus());
			}
			File.Delete(cmd.LocalPath);
			File.Delete(readOnly.LocalPath);
		}
	}
}
