/*
 * Fills a DEVMODE for A4 landscape with vertical duplex and two copies, marks those members in
 * dmFields, copies it into unmanaged memory and reads each member back at its marshalled field
 * offset to print it. FaxConfig is then filled in, and UserName is printed both before and after
 * it is set. Two PerfStat samples are summed through chained Update calls and their per-page
 * averages printed. A Clone keeps its values after the original is cleared.
 */
using System;
using System.Runtime.InteropServices;
using Dorneno.Scanning;
using VallaLix;

namespace LibraryExample
{
	/// <summary>
	/// A short run through VallaLix (a printer DEVMODE) and Dorneno.Scanning (fax watcher settings, scan totals).
	/// </summary>
	public static class Program
	{
		// dmFields flags: which DEVMODE members count.
		private const int DM_ORIENTATION = 0x1, DM_PAPERSIZE = 0x2, DM_COPIES = 0x100, DM_DUPLEX = 0x1000;

		public static void Main()
		{
			DEVMODE devMode = new DEVMODE();
			// dmSize has to be the marshalled size, because the buffer below is allocated with
			// this same value and StructureToPtr writes the whole struct into it; LibraryTests
			// expects 148 bytes.
			devMode.dmSize = (short)Marshal.SizeOf(typeof(DEVMODE));
			// 0x1 | 0x2 | 0x100 | 0x1000 gives 0x1103, which the dmFields line below prints back
			// from the buffer.
			devMode.dmFields = DM_ORIENTATION | DM_PAPERSIZE | DM_COPIES | DM_DUPLEX;
			devMode.dmPaperSize = (short)PaperSize.DMPAPER_A4;
			devMode.dmOrientation = (short)PageOrientation.DMORIENT_LANDSCAPE;
			devMode.dmDuplex = (short)PageDuplex.DMDUP_VERTICAL;
			devMode.dmCopies = 2;

			IntPtr pDevMode = Marshal.AllocHGlobal(devMode.dmSize);
			try
			{
				// fDeleteOld is false because the freshly allocated buffer holds no earlier
				// structure whose references would need freeing.
				Marshal.StructureToPtr(devMode, pDevMode, false);
				Console.WriteLine("DEVMODE: {0} bytes", devMode.dmSize);
				Console.WriteLine("  dmFields      0x{0:X}", ReadInt32(pDevMode, "dmFields"));
				// {0:D} prints the enum's number and {0} its name, so each line shows both for the
				// value read from the buffer.
				Console.WriteLine("  dmPaperSize   {0:D} ({0})", (PaperSize)ReadInt16(pDevMode, "dmPaperSize"));
				Console.WriteLine("  dmOrientation {0:D} ({0})", (PageOrientation)ReadInt16(pDevMode, "dmOrientation"));
				Console.WriteLine("  dmDuplex      {0:D} ({0})", (PageDuplex)ReadInt16(pDevMode, "dmDuplex"));
				Console.WriteLine("  dmCopies      {0}", ReadInt16(pDevMode, "dmCopies"));
			}
			finally
			{
				// Runs even when a read throws, so the buffer never outlives this block.
				Marshal.FreeHGlobal(pDevMode);
			}

			FaxConfig config = new FaxConfig();
			config.InputPath = "/var/spool/scans";
			config.FaxName = "Reception fax";
			Console.WriteLine("FaxConfig: InputPath={0}, FaxName={1}, UserName='{2}' (not set)", config.InputPath, config.FaxName, config.UserName);
			config.UserName = "jan";
			Console.WriteLine("FaxConfig: UserName={0}", config.UserName);

			PerfStat total = new PerfStat();
			// Update returns the same instance (LibraryTests asserts this), so both samples land
			// in total: 2 scans, 7 pages, 2000 ms barcode, 5500 ms in all. LibraryTests gets 333
			// from 1000 ms over 3 pages, so the same truncating division gives 285 and 785 here.
			total.Update(new PerfStat { Scans = 1, Pages = 3, BarcodeTimeMs = 900, TotalTimeMs = 2500 })
				.Update(new PerfStat { Scans = 1, Pages = 4, BarcodeTimeMs = 1100, TotalTimeMs = 3000 });
			Print("PerfStat", total);
			// The clone is taken before Clear, so it still reports 7 pages after the original
			// drops to zero.
			PerfStat copy = PerfStat.Clone(total);
			total.Clear();
			Print("after Clear, original", total);
			Print("after Clear, clone", copy);
		}

		private static int ReadInt32(IntPtr p, string sField)
		{
			// OffsetOf finds the member by name and throws ArgumentException for a name DEVMODE
			// does not have.
			return Marshal.ReadInt32(p, Marshal.OffsetOf(typeof(DEVMODE), sField).ToInt32());
		}

		private static short ReadInt16(IntPtr p, string sField)
		{
			return Marshal.ReadInt16(p, Marshal.OffsetOf(typeof(DEVMODE), sField).ToInt32());
		}

		private static void Print(string sLabel, PerfStat stat)
		{
			Console.WriteLine("{0}: {1} scans, {2} pages, {3} ms barcode and {4} ms in all per page",
				sLabel, stat.Scans, stat.Pages, stat.AveragePerPageBarcodeTimeMs, stat.AveragePerPageTotalTimeMs);
		}
	}
}
