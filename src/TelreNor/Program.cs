using System;
using System.Threading;
using System.Windows.Forms;

namespace TelreNor
{
	public static class Program
	{
		/// <summary>
		/// Reads each .ddc command file given and shows the commands in the status window.
		/// </summary>
		[STAThread]
		public static void Main(string[] args)
		{
			// An exception from the message loop is logged and the program goes on.
			Application.ThreadException += delegate(object sender, ThreadExceptionEventArgs e)
			{
				clsDDCTrace.LogError("Program.Main", e.Exception);
			};

			frmStatus frm = new frmStatus();
			frm.SetMonitorReference(ReadCommands(args));
			Application.Run(frm);
		}

		/// <summary>
		/// Reads each .ddc command file given and adds every file of each command to the monitor:
		/// cmd[0] to cmd[TotalFiles-1], or the command itself when it has no FILECOUNT.
		/// </summary>
		public static clsDDCMonitor ReadCommands(string[] args)
		{
			clsDDCMonitor ddcMonitor = new clsDDCMonitor();
			foreach (string sDDCPath in args)
			{
				try
				{
					clsDDCCommand cmd = new clsDDCCommand(sDDCPath);
					for (int i = 0; i < Math.Max(cmd.TotalFiles, 1); i++)
						ddcMonitor.Add(cmd[i]);
				}
				catch (Exception e)
				{
					clsDDCTrace.LogError("Program.ReadCommands", e);
				}
			}
			return ddcMonitor;
		}
	}
}
