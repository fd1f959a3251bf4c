using System;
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
			clsDDCMonitor ddcMonitor = new clsDDCMonitor();
			foreach (string sDDCPath in args)
			{
				try
				{
					ddcMonitor.Add(new clsDDCCommand(sDDCPath));
				}
				catch (Exception e)
				{
					clsDDCTrace.LogError("Program.Main", e);
				}
			}

			frmStatus frm = new frmStatus();
			frm.SetMonitorReference(ddcMonitor);
			Application.Run(frm);
		}
	}
}
