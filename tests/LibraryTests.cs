/*
 * Checks the marshalled layout of DEVMODE and PRINTER_DEFAULTS, a FaxConfig property round trip,
 * and PerfStat summing, averaging and cloning.
 */
using System;
using System.Runtime.InteropServices;
using Dorneno.Scanning;
using VallaLix;
using Xunit;

namespace TelreNor.Tests
{
	public class LibraryTests
	{
		[Fact]
		public void DevModeMarshalsToTheStatedLayout()
		{
			Assert.Equal(148, Marshal.SizeOf(typeof(DEVMODE)));
			Assert.Equal(40, Marshal.OffsetOf(typeof(DEVMODE), "dmFields").ToInt32());
			Assert.Equal(70, Marshal.OffsetOf(typeof(DEVMODE), "dmFormName").ToInt32());
			Assert.Equal(102, Marshal.OffsetOf(typeof(DEVMODE), "dmLogPixels").ToInt32());
			// PRINTER_DEFAULTS scales with pointer size: 12 bytes in a 32-bit process and 24 in a
			// 64-bit one, with DesiredAccess as the third slot.
			Assert.Equal(3 * IntPtr.Size, Marshal.SizeOf(typeof(PRINTER_DEFAULTS)));
			Assert.Equal(2 * IntPtr.Size, Marshal.OffsetOf(typeof(PRINTER_DEFAULTS), "DesiredAccess").ToInt32());
		}

		[Fact]
		public void FaxConfigReadsBackWhatIsSet()
		{
			FaxConfig config = new FaxConfig();
			// An unset InputPath reads as an empty string, not null.
			Assert.Equal("", config.InputPath);
			config.InputPath = "/scans/in";
			Assert.Equal("/scans/in", config.InputPath);
		}

		[Fact]
		public void PerfStatAddsAndAveragesPerPage()
		{
			PerfStat total = new PerfStat();
			// With no pages the average is 0 rather than a division by zero.
			Assert.Equal(0, total.AveragePerPageTotalTimeMs);
			Assert.Same(total, total.Update(new PerfStat { Scans = 1, Pages = 3, BarcodeTimeMs = 1000, TotalTimeMs = 2000 }));
			// Per-page averages truncate: 1000 / 3 gives 333 and 2000 / 3 gives 666.
			Assert.Equal(333, total.AveragePerPageBarcodeTimeMs);
			Assert.Equal(666, total.AveragePerPageTotalTimeMs);

			// Cloned before Clear, so the copy keeps 3 pages and 1000 ms.
			PerfStat copy = PerfStat.Clone(total);
			total.Clear();
			Assert.Equal(0, total.Pages);
			Assert.Equal(3, copy.Pages);
			Assert.Equal(1000, copy.BarcodeTimeMs);
		}
	}
}
