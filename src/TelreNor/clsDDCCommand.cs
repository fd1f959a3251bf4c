/*
 * Parses a DDC command into fields that describe one download, upload, merge, print or signing job
 * and exposes them as properties. The command is a sequence of length-prefixed KEY=value records,
 * read from a file or from a string. The constructor reads the records, picks the transfer
 * protocol from the WEBDAV and SERVERNAME values and traces the command. It then deletes the
 * command file and, when an item or page is named, closes Internet Explorer tabs that showed it.
 * FILE records carry nested commands, reached through the indexer. Afterwards a caller sets
 * MonitorStatus and paths and polls CheckLockStatus and CheckDocxCreatedForDoc, which share the
 * local path and the docx state.
 */
using System;
using System.Text;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Dorneno.DornenoSec;

namespace TelreNor
{
	[ComVisibleAttribute(false)]
	public class clsDDCCommand
	{
		private string			m_sUncPath = "", m_sFTPPath = "", m_sUploadPath = "", m_sUncDataSource = "", m_sFTPDataSource = "", m_sLocalPath = "";
		/// <summary>
		/// Tri-state for a .doc local path: -1 not yet checked, 0 the .doc exists but no .docx was
		/// seen, 1 a .docx was found; the LocalPath getter sets 0 or 1 and CheckDocxCreatedForDoc
		/// moves 0 to 1.
		/// </summary>
		private int             m_iDocxExistsForDoc = -1;
		private string			m_sLocalBackupPath = "", m_sWebDAV = "", m_sServerName = "", m_sServerTime = "", m_sServerTimeUTC = "";
		/// <summary>
		/// Holds the ID1 to ID4 values in that order; ValidateCheckSum reads slots 0 and 2.
		/// </summary>
		private string[]		m_sId;
		private bool			m_bCompress, m_bReadOnly;
		private int				m_iVersion;
		private string			m_sUserName = "", m_sVersionSubDir = "";
		/// <summary>
		/// The removal time starts one hour after the object is created, so it has a value even if
		/// no caller sets it.
		/// </summary>
		private DateTime		m_dtLastLocalTime, m_dtDeleteFromMonitorTime = DateTime.Now.AddHours(1);
		private DDCMonitorStatus		m_mnsStatus;
		private DocType			m_docType;
		private DDCFileTransferProtocol	m_transferProtocol;
		private string			m_sPdfSignIniFile = "", m_sPdfSignLocalIniFile = "", m_sFtpPdfSignIniFile = "", m_sD2sFile = "", m_sFtpD2sFile = "";
		private bool			m_bIsSecureWebServer;
		private string			m_sFileAction = "", m_sNotifyFile = "";
		private int				m_iPage;
		private string			m_sMergeCommandLine = "";
		private int				m_iTotalFiles;
		/// <summary>
		/// Nested commands from FILE records; the indexer gives this object at index 0, so this
		/// array holds entries 1 and up.
		/// </summary>
		private clsDDCCommand[]		m_ddcCommands;
		private string          m_sExcelReportAction = string.Empty;
		private string          m_sItem = string.Empty;
		private string			m_sXMLDataSourcePath = string.Empty;
		private bool			m_bOpenTemplateEditor;
		private bool			m_bIsScan;
		private bool			m_bDisableCompression;
		private DateTime		m_dtCommandReceived = DateTime.Now;
		private bool            m_bEnableFileLocking = false;
		private DDCLockStatus   m_lsLockStatus;
		private string          m_sLockId = string.Empty;
		private string          m_sLockName = string.Empty;
		/// <summary>
		/// Header version used until a 'DDC 1.x' record is read; from 1.2 on, the records after the
		/// header are decoded as UTF-8, before that with the system default encoding.
		/// </summary>
		private double		m_dDDCVersion = 1.1;
		private System.Text.Encoding m_encDDCFileEncoding = System.Text.Encoding.Default;
		private bool			m_bServerSupportsStreaming;
		private string          m_sUserLanguage = string.Empty;

		private const int WM_CLOSE = 0x0010;

		/// <summary>
		/// Status values are powers of two, but GetStatus and CheckLockStatus compare whole values,
		/// not flag combinations.
		/// </summary>
		[ComVisibleAttribute(false)]
		public enum DDCMonitorStatus { Opened = 0, Merged = 1, Updated = 2, Downloading = 4, Uploading = 8, Error = 16, Print = 32, SignBatch = 64, SignPdf = 128, Signed = 256 };
		[ComVisibleAttribute(false)]
		public enum DDCCommandType { Upload = 0, Download = 1, MergeFile = 2, SignPdf = 3, Print = 4, SignBatch = 5 };
		[ComVisibleAttribute(false)]
		public enum DocType { Normal = 0, WvdDoc = 1, DTTDoc = 2 , SignDoc = 3, SignBatch = 4};
		[ComVisibleAttribute(false)]
		public enum DDCFileTransferProtocol { SOAP = 0, NonSOAP = 1, WebDAV = 2 };
		[ComVisibleAttribute(false)]
		public enum DDCLockStatus { Unknown = 0, NotLocked = 1, Locked = 2};

		public clsDDCCommand(string sDDCPath) : this(sDDCPath, true)
		{
		}
		
		/// <summary>
		/// When bIsFile is false, sDDCPath holds the command text itself, which is turned back into
		/// bytes with the default encoding; the FILE case uses this to parse nested commands.
		/// </summary>
		public clsDDCCommand(string sDDCPath, bool bIsFile)
		{
			int iRecordLength = 0;
			int	i = 0;
			System.IO.Stream oDDCFile;

			if (bIsFile)
			{
				oDDCFile = new FileStream(sDDCPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
			}
			else
			{
				oDDCFile = new MemoryStream(m_encDDCFileEncoding.GetBytes(sDDCPath));
			}
				
			m_sId = new string[4];
			clsDDCTrace.Trace("clsDDCCommand", "Reading DDC File", "File Length: " + oDDCFile.Length.ToString());

			// Each record is one length byte followed by that many bytes, so a record holds at
			// most 255 bytes; a zero length byte, end of stream (ReadByte returns -1) or an 'end'
			// record stops the loop.
			while ((iRecordLength = oDDCFile.ReadByte()) > 0)
			{
				byte[] bBytes = new byte[iRecordLength];
				oDDCFile.Read(bBytes, 0, iRecordLength);
				string s = m_encDDCFileEncoding.GetString(bBytes, 0, iRecordLength);

				if (s.Equals("end"))
				{
					clsDDCTrace.Trace("clsDDCCommand", "End of DDC File detected");
					break;
				}

				// Example: 'DDC 1.2' is parsed as 1.2 with the invariant culture, so a decimal
				// comma in the local culture does not matter, and the encoding switches to UTF-8
				// for the records that follow.
				if (s.StartsWith("DDC 1.", StringComparison.InvariantCultureIgnoreCase))
				{
					m_dDDCVersion = Convert.ToDouble(s.Replace("DDC ", string.Empty), System.Globalization.CultureInfo.InvariantCulture);
					if (m_dDDCVersion >= 1.2)
					{
						m_encDDCFileEncoding = System.Text.Encoding.UTF8;
					}
					continue;
				}

				char c = '=';
				string[] sTokens = s.Split(c);
				int iPos;

				// Split would cut a value that itself contains '=', so the value is rebuilt as
				// everything after the first '=': 'ITEM=a=b' gives key ITEM and value 'a=b'.
				if ((iPos = s.IndexOf(c)) != s.LastIndexOf(c))
				{
					sTokens[1] = s.Substring(iPos + 1);
				}

				// Keys match case-insensitively and unknown keys are ignored; a key repeated later
				// overwrites the earlier value.
				switch (sTokens[0].ToUpper())
				{
					case "PATH":
						m_sFTPPath = sTokens[1];
						break;
					case "UNC":
						m_sUncPath = sTokens[1];
						// The local working copy path is derived as soon as the UNC path is known.
						m_sLocalPath = BuildTempLocationFromUncPath(m_sUncPath);
						break;
					case "ID1":
						m_sId[0] = sTokens[1];
						break;
					case "ID2":
						m_sId[1] = sTokens[1];
						break;
					case "ID3":
						m_sId[2] = sTokens[1];
						break;
					case "ID4":
						m_sId[3] = sTokens[1];
						break;
					case "COMPRESS":
						m_bCompress = (sTokens[1].Equals("1"));
						break;
					case "READONLY":
						m_bReadOnly = sTokens[1].Equals("1");
						break;
					case "WEBDAV":
						m_sWebDAV = sTokens[1];
						break;
					case "HTTPS":
						m_bIsSecureWebServer = sTokens[1].Equals("1");
						break;
					case "SERVERNAME":
						m_sServerName = sTokens[1];
						break;
					case "SERVERTIME":
						m_sServerTime = sTokens[1];
						break;
					case "SERVERTIMEUTC":
						m_sServerTimeUTC = sTokens[1];
						break;
					case "VERSION":
						// Example: 'VERSION=3' is stored as 4.
						m_iVersion = Convert.ToInt32(sTokens[1]);
						if (m_iVersion >= 0) // negetive version signals version must be ignored
							m_iVersion = m_iVersion+1;
						break;
					case "PG":
						m_iPage = Convert.ToInt32(sTokens[1]);
						break;
					case "USERNAME":
						m_sUserName = sTokens[1];
						break;
					case "SUBDIR":
						m_sVersionSubDir = sTokens[1];
						break;
					// ISWVDDOC, ISSIGNDOC, ISSIGNBATCH and DOCTYPE all write m_docType, so
					// whichever comes last in the command decides the type; a flag other than '1'
					// leaves it unchanged.
					case "ISWVDDOC":
						if (sTokens[1].Equals("1"))
							m_docType = DocType.WvdDoc;
						break;
					case "ISSIGNDOC":
						if (sTokens[1].Equals("1"))
							m_docType = DocType.SignDoc;
						break;
					case "ISSIGNBATCH":
						if (sTokens[1].Equals("1"))
							m_docType = DocType.SignBatch;
						break;
					case "UPLOAD":
						m_sUploadPath = sTokens[1];
						break;
					case "UNCDATASOURCE":
						m_sUncDataSource = sTokens[1];
						break;
					case "FTPDATASOURCE":
						m_sFTPDataSource = sTokens[1];
						break;
					case "D2SKEYFILE":
						m_sD2sFile = sTokens[1];
						break;
					case "PDFSIGNINI":
						m_sPdfSignIniFile = sTokens[1];
						break;
					case "FTPD2SKEYFILE":
						m_sFtpD2sFile = sTokens[1];
						break;
					case "FTPPDFSIGNINI":
						m_sFtpPdfSignIniFile = sTokens[1];
						break;
					case "FILEACTION":
						m_sFileAction = sTokens[1];
						break;
					case "NOTIFYFILE":
						m_sNotifyFile = sTokens[1];
						break;
					case "DOCTYPE":
						switch (sTokens[1])
						{
							// Any value other than '1' or '2' shares the '0' branch and gives
							// Normal.
							default:
							case "0":
								m_docType = DocType.Normal;
								break;
							case "1":
								m_docType = DocType.WvdDoc;
								break;
							case "2":
								m_docType = DocType.DTTDoc;
								break;
						}
						break;
					case "MERGECOMMANDLINE":
						m_sMergeCommandLine = sTokens[1].ToUpper();
						break;
					// The count includes this command, so the array has one slot fewer:
					// FILECOUNT=3 makes room for two nested commands.
					case "FILECOUNT":
						m_iTotalFiles = Convert.ToInt32(sTokens[1]);
						m_ddcCommands = new clsDDCCommand[m_iTotalFiles-1];
						break;
					case "FILE":
						// Here the value is the byte count of a nested command stored right after
						// this record, outside the length-prefixed scheme. Those bytes are
						// consumed here so the outer loop resumes after them, and i fills the
						// array in arrival order.
						iRecordLength = Convert.ToInt32(sTokens[1]);
						bBytes = new byte[iRecordLength];
						oDDCFile.Read(bBytes, 0, iRecordLength);
						s = m_encDDCFileEncoding.GetString(bBytes, 0, iRecordLength);
						m_ddcCommands[i++] = new clsDDCCommand(s, false);
						break;
					case "EXCELRPTACTION":
						m_sExcelReportAction = sTokens[1].ToUpper();
						break;
					case "ITEM":
						m_sItem = sTokens[1];	// itemkey or ASP item=...
						break;
					case "ISSCAN":
						m_bIsScan = sTokens[1].Equals("1");
						break;
					case "XMLDATASOURCE":
						m_sXMLDataSourcePath = sTokens[1];
						break;
					case "OPENTEMPLATEEDITOR":
						m_bOpenTemplateEditor = (sTokens[1].Equals("1"));
						break;
					case "USELOCK":
						m_bEnableFileLocking = (sTokens[1].Equals("1"));
						break;
					case "LOCKID":
						m_sLockId = sTokens[1];
						// Example: 'user|EN ' gives lock id 'user' and language 'en'; with no '|'
						// after the first character, the whole value is the lock id and the
						// language stays empty.
						int iSeparatorPos = m_sLockId.IndexOf('|');
						if (!string.IsNullOrEmpty(m_sLockId) && iSeparatorPos > 0)
						{
							// New format
							string sTempLockId = m_sLockId;
							m_sLockId = sTempLockId.Substring(0, iSeparatorPos);
							m_sUserLanguage = sTempLockId.Substring(iSeparatorPos + 1).Trim().ToLower();
						}
						break;
					case "LOCKNAME":
						m_sLockName = sTokens[1];
						break;
					case "STREAM":
						m_bServerSupportsStreaming = sTokens[1].Equals("1");
						break;
					default:
						break;
				}
			}

			oDDCFile.Close();

			// WebDAV takes precedence over a server name; with neither, the non-SOAP transfer is
			// chosen.
			if (m_sWebDAV.Length > 0)
			{
				m_transferProtocol = DDCFileTransferProtocol.WebDAV;
			}
			else if (m_sServerName.Length == 0)
			{
				m_transferProtocol = DDCFileTransferProtocol.NonSOAP;
			}
			else
			{
				m_transferProtocol = DDCFileTransferProtocol.SOAP;
			}

			// Tracing rereads the command from this path, so it has to run before the delete
			// below.
			IncludeCommandInTrace(sDDCPath);

			try
			{
				// The command file is removed once it has been read; any failure to delete is
				// ignored.
				File.Delete(sDDCPath);
			}
			catch
			{
			}

			// Tabs are closed only when the command names an item or a page, trying both the .asp
			// and the .aspx form of the item page.
			if (m_sItem.Length > 0 || m_iPage > 0)
			{
				CloseDdcWindow("item.asp?I=" + m_sItem);
				CloseDdcWindow("item.aspx?I=" + m_sItem);
			}
		}

		/// <summary>
		/// Switches the local path to the .docx sibling once that file appears, but only in state
		/// 0, set by the LocalPath getter when the .doc existed without a .docx; states -1 and 1
		/// change nothing.
		/// </summary>
		public void CheckDocxCreatedForDoc()
		{
			if (0 == m_iDocxExistsForDoc)
			{
				string sDocxPath = ChangeDocToDocx(m_sLocalPath);
				if (System.IO.File.Exists(sDocxPath))
				{
					m_iDocxExistsForDoc = 1;
					m_sLocalPath = sDocxPath;
				}
			}
		}

		/// <summary>
		/// The extension match ignores case: 'a.DOC' becomes 'a.docx', while a '.docx' path or a
		/// null path comes back unchanged.
		/// </summary>
		private string ChangeDocToDocx(string sPath)
		{
			if (sPath != null && String.Compare(System.IO.Path.GetExtension(sPath), ".DOC", true) == 0)
			{
				sPath = System.IO.Path.ChangeExtension(sPath, ".docx");
			}
			return sPath;
		}

		[DllImport("User32.Dll", EntryPoint = "FindWindowEx")]
		private static extern int FindWindowEx(int hWndParent, int hWndChild, string lpsClass, string lpsTitle);

		[DllImport("User32.Dll", EntryPoint = "GetClassName")]
		private static extern int GetClassName(int h, StringBuilder s, int nMaxCount);

		[DllImport("User32.Dll", EntryPoint = "GetWindowText")]
		private static extern int GetWindowText(int h, StringBuilder s, int nMaxCount);

		[DllImport("user32.dll")]
		private static extern int PostMessage(int hWnd, uint Msg, int wParam, int lParam);

		// Delegate to filter which windows to include
		public delegate bool EnumWindowsProc (int hWnd, int lParam); 

		// Declare PInvoke signature for Windows EnumWindows 
		[DllImport("user32.dll")]
		private static extern int EnumWindows (EnumWindowsProc ewp, int lParam); 

		public void CloseDdcWindow()
		{
			CloseDdcWindow("item.asp?I=" + m_sItem);
			CloseDdcWindow("item.aspx?I=" + m_sItem);
		}

		/// <summary>
		/// EnumWindows calls FindAndCloseDdcWindow synchronously for each top-level window, and the
		/// callback reads the URL from m_sItemUrl, so the field has to be set before enumerating.
		/// </summary>
		private void CloseDdcWindow(string sItemUrl)
		{
			m_sItemUrl = sItemUrl.ToLower();

			EnumWindowsProc ewp = new EnumWindowsProc (FindAndCloseDdcWindow); 
			EnumWindows (ewp, 0);
		}

		/// <summary>
		/// GetClassName returns the number of characters copied, or 0 on failure, which yields an
		/// empty string.
		/// </summary>
		private string GetWndClass(int hWnd)
		{
			StringBuilder cname = new StringBuilder(80); 
			int iLength = GetClassName (hWnd, cname, cname.Capacity);
			if (iLength > 0) 
				return cname.ToString().Substring(0, iLength); 
			else 
				return ""; 
		}
		
		private string GetWndText(int hWnd)
		{
			StringBuilder sb = new StringBuilder(256); 
			int iLength = GetWindowText (hWnd, sb, sb.Capacity);
			if (iLength > 0) 
				return sb.ToString().Substring(0, iLength); 
			else 
				return ""; 
		}
		
		private string m_sItemUrl = string.Empty;

		/// <summary>
		/// Returning true keeps EnumWindows going through every top-level window. Only 'IEFrame'
		/// windows are searched, both for tabs directly under the frame and for tabs inside 'Frame
		/// Tab' containers.
		/// </summary>
		private bool FindAndCloseDdcWindow(int hWnd, int lParam)
		{
			if (m_sItemUrl.Length > 0)
			{
				string sClass = this.GetWndClass(hWnd);
				if (String.Compare(sClass, "IEFrame", true) == 0)
				{
					FindAndCloseChildWindows(hWnd, "TabWindowClass");
					FindAndCloseChildWindows(hWnd, "Frame Tab");
				}
			}
			return true;
		}

		/// <summary>
		/// Passing the previous child to FindWindowEx steps through all children of the class until
		/// it returns 0. 'Frame Tab' children recurse one level down to their 'TabWindowClass'
		/// tabs; only the titles of those tabs are tested.
		/// </summary>
		private void FindAndCloseChildWindows(int hWnd, string sWindowClass)
		{
			int iChild = 0;
			while (0 != (iChild = FindWindowEx(hWnd, iChild, sWindowClass, null)))
			{
				string sWindowText = "";
				switch (sWindowClass)
				{
					case "TabWindowClass":
						sWindowText = this.GetWndText(iChild);
						break;
					case "Frame Tab":
						FindAndCloseChildWindows(iChild, "TabWindowClass");
						continue;
					default:
						continue;
				}
				string sWindowURL = sWindowText.ToLower();
				// A tab closes when its lower-cased title contains the item URL (only if an item
				// key is set) or one of the DDC page markers found after position 0. WM_CLOSE is
				// posted rather than sent, and DoEvents lets pending messages run.
				if ((m_sItem.Length > 0 && sWindowURL.IndexOf(m_sItemUrl) >= 0) 
					|| sWindowURL.IndexOf("/decosdc.ddc?") > 0
					|| sWindowURL.IndexOf("/ddcframe.asp?useactivex=1") > 0
					|| sWindowURL.IndexOf("/ddcframe.asp?tiff.asp?useactivex=1") > 0)
				{
					PostMessage(iChild, WM_CLOSE, 0, 0);
					Application.DoEvents();
				}
			}
		}
		
		/// <summary>
		/// Does nothing unless a trace file is set. It writes the raw command text and then the
		/// main parsed fields, and swallows any read error so that tracing cannot stop the command.
		/// </summary>
		private void IncludeCommandInTrace(string sDDCPath)
		{
			if (!clsDDCTrace.GetTraceFile().Equals(""))
			{
				try
				{
					System.IO.StreamReader oReader = new System.IO.StreamReader(sDDCPath);
					clsDDCTrace.Trace("clsDDCCommand", "Reading DDC File", oReader.ReadToEnd());
					oReader.Close();
					string s = "\r\n\t\tUNC Path = " + this.UncPath + "\r\n";
					s += "\t\tServer name = " + this.ServerName + "\r\n";
					s += "\t\tLocal path = " + this.LocalPath + "\r\n";
					s += "\t\tData Source = " + this.UncDataSource + "\r\n";
					s += "\t\tD2sFile = " + this.D2SFile + "\r\n";
					s += "\t\tSign Ini File = " + this.PdfSgnIniFile + "\r\n";
					s += "\t\tUpload path = " + this.UploadPath + "\r\n";
					s += "\t\tUser name = " + this.UserName + "\r\n";
					s += "\t\tVersion = " + this.Version.ToString() + "\r\n";
					clsDDCTrace.Trace("clsDDCCommand", "Translated DDC File into", s);
				}
				catch{}
			}
		}

		/// <summary>
		/// Keeps the last two parts of the server path under a '~ddc' folder in the temp directory:
		/// '\\srv\share\dir\file.doc' gives TempPath\~ddc\dir\file.doc. Cutting at iPos-1 removes
		/// the separator before the file name, so the second search finds the separator before the
		/// folder.
		/// </summary>
		public static string BuildTempLocationFromUncPath(string sFileOnServer)
		{
			int iPos = sFileOnServer.LastIndexOf("\\");
			iPos = sFileOnServer.Substring(0, iPos-1).LastIndexOf("\\");
			string sFilePart = sFileOnServer.Substring(iPos + 1);
			string sTempPath = System.IO.Path.Combine(Global.TempPath, "~ddc");

			return System.IO.Path.Combine(sTempPath, sFilePart);
		}

		/// <summary>
		/// With WebDAV this returns the PATH value instead of the UNC value.
		/// </summary>
		public string UncPath { get { return m_transferProtocol == DDCFileTransferProtocol.WebDAV ? m_sFTPPath : m_sUncPath; } }
		public string PdfSgnIniFile { get { return m_sPdfSignIniFile; } }
		public string PdfSignLocalIniFile { get { return m_sPdfSignLocalIniFile; } set { m_sPdfSignLocalIniFile = value; } }
		public string FtpPdfSignIniFile { get { return m_sFtpPdfSignIniFile; } }
		public string D2SFile { get { return m_sD2sFile; } }
		public string FtpD2SFile { get { return m_sFtpD2sFile; } }
		public string UncDataSource 
		{ 
			// Both get and set follow the protocol: with WebDAV they use the FTPDATASOURCE value,
			// otherwise the UNCDATASOURCE value.
			get { return m_transferProtocol == DDCFileTransferProtocol.WebDAV ? m_sFTPDataSource : m_sUncDataSource; } 
			set { 
				if (m_transferProtocol == DDCFileTransferProtocol.WebDAV) 
					m_sFTPDataSource = value; 
				else 
					m_sUncDataSource = value; 
			} 
		}
		public string UploadPath { get { return m_sUploadPath; } }
		public string WebDAV { get { return m_sWebDAV; } }
		public bool Compress { get { return m_bCompress; } }
		public bool ReadOnly { get { return m_bReadOnly; } set { m_bReadOnly = value; } }
		public string ServerName{get{ return m_sServerName; }}
		public string ServerTime{get{ return m_sServerTime; }}
		public string ServerTimeUTC { get { return m_sServerTimeUTC; } }
		public int Version{get{ return m_iVersion; }}
		public string[]	Ids { get { return m_sId; } }
		public bool ServerSupportsStreaming { get { return m_bServerSupportsStreaming; } }
		public string UserName { get { return m_sUserName; } }
		public string VersionSubDirectory { get { return m_sVersionSubDir; } }
		public bool SecureWebsite { get { return m_bIsSecureWebServer; } }
		public DocType DocumentType { get { return m_docType; } }
		public bool IsScan { get { return m_bIsScan; } }

		public string UserLanguage
		{
			get
			{
				return m_sUserLanguage.ToLower().Trim();
			}
		}

		/// <summary>
		/// Checked in a fixed order where the first match wins, so a command with both UPLOAD and
		/// PDFSIGNINI counts as Upload. Print needs FILEACTION to be exactly 'print' in lower case,
		/// and a command matching nothing is a Download.
		/// </summary>
		public DDCCommandType CommandType 
		{
			get
			{
				if (!UploadPath.Equals(""))
				{
					return DDCCommandType.Upload;
				}
				else if (D2SFile.Length > 0 || PdfSgnIniFile.Length > 0)
				{
					return DDCCommandType.SignPdf;
				}
				else if (!UncDataSource.Equals(""))
				{
					return DDCCommandType.MergeFile;
				}
				else if (FileAction.Equals("print"))
				{
					return DDCCommandType.Print;
				}
				else if (DocType.SignBatch == DocumentType)
				{
					return DDCCommandType.SignBatch;
				}
				return DDCCommandType.Download;
			}
		}

		public DDCFileTransferProtocol TransferProtocol { get { return m_transferProtocol; } }
		public DDCMonitorStatus MonitorStatus { get { return m_mnsStatus; } set { m_mnsStatus = value; } }
		public string FileAction { get { return m_sFileAction; } }
		public int Page { get { return m_iPage; } }
		public string NotifyFile { get { return this.m_sNotifyFile; } }

		/// <summary>
		/// Matches one status value at a time, so Error and combined flag values give 'Error'. A
		/// lock prefixes the text: Updated and Locked gives, for example, 'Locked, Updated
		/// (14:05)', with the time in the current culture's short format.
		/// </summary>
		public string GetStatus()
		{
			string sStatus = "";
			try
			{
				switch (MonitorStatus)
				{
					case DDCMonitorStatus.Opened:sStatus += "Opened";break;
					case DDCMonitorStatus.Merged:sStatus += "Merged";break;
					case DDCMonitorStatus.Updated:sStatus += "Updated (" + LastLocalTime.ToShortTimeString() + ")";break;
					case DDCMonitorStatus.Downloading:sStatus += "Downloading";break;
					case DDCMonitorStatus.Uploading:sStatus += "Uploading";break;
					case DDCMonitorStatus.Print:sStatus += "Printed"; break;
					case DDCMonitorStatus.SignBatch:sStatus += "Signing documents";break;
					case DDCMonitorStatus.SignPdf:sStatus += "Signing document";break;
					case DDCMonitorStatus.Signed:sStatus += "Signed";break;
					default: sStatus += "Error";break;
				}

				if (this.LockStatus == DDCLockStatus.Locked)
				{
					sStatus = "Locked, " + sStatus;
				}
			}
			catch(Exception e)
			{
				sStatus += "Error: " + e.Message + "\t";
			}
			return sStatus;
		}
		
		public string LocalPath
		{ 
			// Runs the .doc check once (state -1) and only if the .doc file exists, then sets
			// state 1 or 0 depending on whether a .docx sibling exists; the returned path is not
			// switched here, CheckDocxCreatedForDoc does that.
			get 
			{ 
				// determine if a docx version of the doc file exists.
				if (m_sLocalPath != null && m_iDocxExistsForDoc < 0
					&& String.Compare(System.IO.Path.GetExtension(m_sLocalPath), ".DOC", true) == 0 && System.IO.File.Exists(m_sLocalPath))
				{
					m_iDocxExistsForDoc = System.IO.File.Exists(System.IO.Path.ChangeExtension(m_sLocalPath, ".docx")) ? 1 : 0;
				}

				return m_sLocalPath;
			}
			set { m_sLocalPath = value; }
		}

		public string LocalBackupPath
		{
			get { return m_sLocalBackupPath; }
			set { m_sLocalBackupPath = value; }
		}
		
		public DateTime LastLocalTime 
		{
			get { return m_dtLastLocalTime; }
			set { m_dtLastLocalTime = value; } 
		}
		public DateTime DeleteFromMonitorTime
		{	
			get { return m_dtDeleteFromMonitorTime; }
			set { m_dtDeleteFromMonitorTime = value; }
		}

		/// <summary>
		/// Decrypts ID1 into a password and checks it, together with ID3, against the raw UNC field
		/// through DornenoSec, not through the protocol-dependent UncPath property; any exception
		/// yields false, and the result is always traced.
		/// </summary>
		public bool ValidateCheckSum()
		{
			bool b = false;
			try
			{
				string sPassWord = DornenoSec.DornenoDecrypt(m_sId[0]);
				string sMD5Hash = m_sId[2];
				b = DornenoSec.DornenoCheckPassword(m_sUncPath, sPassWord, sMD5Hash);
				
			}
			catch 
			{
			}

			clsDDCTrace.Trace("ValidateCheckSum", "Result : " + b.ToString());
			return b;
		}

		public string MergeCommandLine
		{
			get { return m_sMergeCommandLine; }
		}

		public int TotalFiles
		{
			get { return m_iTotalFiles; }
		}

		/// <summary>
		/// Index 0 is this command and 1 to TotalFiles-1 map into the nested array: with
		/// FILECOUNT=3, index 2 returns the second nested command and index 3 returns null.
		/// </summary>
		public clsDDCCommand this[int iIndex]
		{
			get {
				if (iIndex == 0)
					return this;
				else if (iIndex < TotalFiles) 
					return m_ddcCommands[iIndex-1];
				return null;
			}
		}

		public string ExcelReportAction
		{
			get
			{
				return m_sExcelReportAction;
			}
			set
			{
				m_sExcelReportAction = value;
			}
		}

		public string ItemKey	
		{
			get
			{
				return m_sItem;
			}
		}

		public string XMLDataSourceFile
		{	
			get
			{
				return m_sXMLDataSourcePath;
			}
			set
			{
				m_sXMLDataSourcePath = value;
			}
		}

		public bool OpenTemplateEditor
		{
			get
			{
				return m_bOpenTemplateEditor;
			}
			set
			{
				m_bOpenTemplateEditor = value;
			}
		}

		public bool DisableCompression
		{
			get
			{
				return m_bDisableCompression;
			}
			set
			{
				m_bDisableCompression = value;
			}
		}

		public DateTime CommandReceived
		{
			get
			{
				return m_dtCommandReceived;
			}
			set
			{
				m_dtCommandReceived = value;
			}
		}

		public DDCLockStatus LockStatus
		{
			get
			{
				return m_lsLockStatus;
			}
		}

		/// <summary>
		/// Holds the LOCKID value without any '|' language suffix.
		/// </summary>
		public string LockUserName
		{
			get
			{
				return m_sLockId;
			}
		}

		public string LockFullName
		{
			get
			{
				return m_sLockName;
			}
		}

		/// <summary>
		/// Probes the local file by opening it with no sharing, and an IOException counts as
		/// Locked. The probe runs only when USELOCK is set, the command is not read-only, the
		/// status is Opened or Updated and an item key exists; otherwise the stored status is kept.
		/// Returns true only when the status changed, so a poller can react to transitions.
		/// </summary>
		public bool CheckLockStatus()
		{
			bool bLockStatusChanged = false;

			if (m_bEnableFileLocking && !ReadOnly)
			{
				if (MonitorStatus == DDCMonitorStatus.Opened || MonitorStatus == DDCMonitorStatus.Updated)
				{
					// Check if file is not locked
					if (this.ItemKey.Length > 0)
					{
						DDCLockStatus lockStatus = DDCLockStatus.NotLocked;

						try
						{
							using(FileStream fs = File.Open(LocalPath, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
							{
							}
						}
						catch (IOException)
						{
							lockStatus = DDCLockStatus.Locked;
						}

						if (lockStatus != m_lsLockStatus)
						{
							bLockStatusChanged = true;
							m_lsLockStatus = lockStatus;
						}
					}
				}
			}

			return bLockStatusChanged;
		}
	}
}
