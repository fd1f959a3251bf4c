using System.Collections.Specialized;

namespace Dorneno.Scanning
{
  /// <summary>
  /// Class encapsulates the application configuration settings. These can be either
  /// application or watcher instance specific.
  /// </summary>
  public class FaxConfig
  {
    #region Configuration Properties
    /// <summary>
    /// The input path. E.g. the directory to scan for scanned images (set to scanner device)
    /// </summary>
    public virtual string InputPath
    {
      get { return GetWatcherVar("INPUT", string.Empty); }
      set { SetWatcherVar("INPUT", value); }
    }

    public virtual string FaxName
    {
      get { return GetWatcherVar("FAXNAME", string.Empty); }
      set { SetWatcherVar("FAXNAME", value); }
    }

    public virtual string UserName
    {
      get { return GetWatcherVar("USER", string.Empty); }
      set { SetWatcherVar("USER", value); }
    }

    #endregion

    #region Property-/member variable access

    void SetWatcherVar(string sVariable, string sValue)
    {
      // Assigning through the indexer replaces any earlier value for the key, so keys stay unique.
      m_nvProperties[sVariable] = sValue;
    }

    string GetWatcherVar(string sVariable, string sDefault) {
      // NameValueCollection returns null for a missing key, which is what selects the default; a
      // stored empty string is returned as is.
      string sValue = m_nvProperties[sVariable];
      if( sValue == null ) sValue = sDefault;
      return sValue;
    }

    int GetWatcherVar(string sVariable, int iDefault) {
      int iValue;
      // Missing or unparsable text falls back to the default, so "abc" or "" yields iDefault.
      if (!int.TryParse(GetWatcherVar(sVariable, iDefault.ToString()), out iValue))
        iValue = iDefault;
      return iValue;
    }

    bool GetWatcherVar(string sVariable, bool bDefault) {
      // Only the exact text "1" counts as true; "true", "yes" or "2" all read as false.
      return GetWatcherVar(sVariable, bDefault ? "1" : "0") == "1";
    }
    #endregion

    NameValueCollection m_nvProperties = new NameValueCollection();
  }
}
