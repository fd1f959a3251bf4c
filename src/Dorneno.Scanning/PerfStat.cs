/*
 * Accumulates scan counts, page counts and barcode and total milliseconds, giving per-page
 * averages; Update adds another instance's counters into this one and returns it for chaining,
 * Clone copies them and Clear zeroes them.
 */
namespace Dorneno.Scanning
{
  public class PerfStat
  {
    public int Scans;
    public int Pages;
    public int BarcodeTimeMs;
    public int TotalTimeMs;

    public int AveragePerPageBarcodeTimeMs {
      // Integer division truncates, so 250 ms over 3 pages gives 83; zero pages yields 0 instead
      // of dividing by zero.
      get { return Pages > 0 ? BarcodeTimeMs / Pages : 0; }
    }

    public int AveragePerPageTotalTimeMs {
      get { return Pages > 0 ? TotalTimeMs / Pages : 0; }
    }

    public PerfStat Update(PerfStat perfStat)
    {
      this.Scans += perfStat.Scans;
      this.Pages += perfStat.Pages;
      this.BarcodeTimeMs += perfStat.BarcodeTimeMs;
      this.TotalTimeMs += perfStat.TotalTimeMs;
      return this;
    }

    public static PerfStat Clone(PerfStat from)
    {
      return new PerfStat() { Scans = from.Scans, Pages = from.Pages, 
        BarcodeTimeMs = from.BarcodeTimeMs, TotalTimeMs = from.TotalTimeMs };
    }

    public void Clear()
    {
      Scans = Pages = BarcodeTimeMs = TotalTimeMs = 0;
    }
  }
}
