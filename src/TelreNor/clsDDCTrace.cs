/*
 * Appends timestamped trace and error entries to a log file whose path comes from a registry value
 * under the local machine settings key, with a date suffix added. Trace gets the path from
 * GetTraceFile, which caches it in a static field. An empty path turns tracing off, and lookup or
 * write failures are swallowed.
 */
using System;
using Microsoft.Win32; 
using System.IO;
using System.Diagnostics; 
using System.Windows.Forms ; 
using System.Security;
using System.Data.SqlClient;

namespace TelreNor
{
  public class clsDDCTrace
  {

    /// <summary>
    /// "-1" means the path has not been resolved yet; after the first lookup this holds either the
    /// dated path or an empty string.
    /// </summary>
    private static string m_sTraceFile = "-1";



    public clsDDCTrace()
    {
    }





    public static void Trace (string sFunction, string sEvent)
    {
      Trace(sFunction, sEvent, "") ; 
    }

    public static void Trace (string sFunction, string sEvent, string sData)
    {
      try
      {

        string sName = GetTraceFile();
        if (!sName.Equals(""))
        {
          using (StreamWriter s = File.AppendText(sName))
          {
            // Each entry holds the time and function name, then an indented Event line, and a Data
            // line only when data is non-empty.
            string sMessage = DateTime.Now.ToLongTimeString() + " \t" + sFunction + "\r\n\t Event\t" + sEvent;
            if (!sData.Equals(""))
              sMessage = sMessage + "\r\n\t Data \t" + sData;

            s.WriteLine(sMessage);
          }
        }
      }
      catch
      {
      }
    }

    public static string GetTraceFile()
    {
      if (m_sTraceFile.Equals("-1"))
      {
        try
        {
          RegistryKey oRegistryKey = Registry.LocalMachine.OpenSubKey(Global.SETTINGS_KEY);
          
          if (oRegistryKey == null)
          {
            m_sTraceFile = "";
            return m_sTraceFile;
          }
          else
          {
            object o = oRegistryKey.GetValue("DDCLogFile", "");

            string sMM = DateTime.Today.Month.ToString();
            if (DateTime.Today.Month < 10)
              sMM = "0" + sMM;

            string sDD = DateTime.Today.Day.ToString();
            if (DateTime.Today.Day < 10)
              sDD = "0" + sDD;

            string sAdd = DateTime.Today.Year.ToString() + sMM + sDD;

            string sName = o.ToString();
            string sExt = Path.GetExtension(sName);
            // Inserts a zero-padded yyyyMMdd date before the extension. Because the result is
            // cached, a process running past midnight keeps writing to the first day's file.
            string sFileName = Path.GetFileNameWithoutExtension(sName) + "_" + sAdd + sExt;
            sFileName = Path.Combine(Path.GetDirectoryName(sName), sFileName);
            m_sTraceFile = sFileName;
          }
        }
        catch
        {
          m_sTraceFile = "";
        }

      }
      return m_sTraceFile;
    }



    public static void LogError (string sFunction, Exception e)
    {
      try
      {
        // The message and stack trace are written together as the Data part of a single entry.
        Trace(sFunction, "Error Occured", e.Message + "\r\n" + e.StackTrace);
      }
      catch
      {
      }
    }
    
  }
}
