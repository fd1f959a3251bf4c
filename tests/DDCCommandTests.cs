/*
 * Writes .ddc files with DdcFile and reads each one through the clsDDCCommand constructor, which
 * parses the length-prefixed records and removes the file. The tests check the parsed properties
 * and the version rule. They check multi-file commands through the indexer, and how the transfer
 * protocol and command type follow the keys present. They also check the checksum, the
 * .doc-to-.docx local path switch and the status text.
 */
using System;
using System.Globalization;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using TelreNor;
using Xunit;

namespace TelreNor.Tests
{
	public class DDCCommandTests
	{
		[Fact]
		public void ReadingFillsThePropertiesAndDeletesTheFile()
		{
			// BOGUS is an unknown key; every property below is still filled, so an unrecognised
			// record does not stop the reading before "end".
			string sPath = DdcFile.Write(DdcFile.Records(@"UNC=\\server\share\docs\report.doc", "USERNAME=jan", "SERVERNAME=web1",
				"COMPRESS=1", "READONLY=1", "HTTPS=1", "PG=2", "ITEM=ABC1", "ID2=two", "MERGECOMMANDLINE=merge /a", "BOGUS=1", "end"));
			clsDDCCommand cmd = new clsDDCCommand(sPath);

			Assert.False(File.Exists(sPath));
			Assert.Equal(@"\\server\share\docs\report.doc", cmd.UncPath);
			// The local copy drops server and share from the UNC path:
			// \\server\share\docs\report.doc becomes <TempPath>\~ddc\docs\report.doc.
			Assert.Equal(Path.Combine(Path.Combine(Global.TempPath, "~ddc"), @"docs\report.doc"), cmd.LocalPath);
			Assert.Equal("jan", cmd.UserName);
			Assert.Equal("web1", cmd.ServerName);
			Assert.True(cmd.Compress && cmd.ReadOnly && cmd.SecureWebsite);
			Assert.Equal(2, cmd.Page);
			Assert.Equal("ABC1", cmd.ItemKey);
			// Ids is zero-based, so the ID2 record lands at index 1.
			Assert.Equal("two", cmd.Ids[1]);
			// The merge command line comes back upper-cased.
			Assert.Equal("MERGE /A", cmd.MergeCommandLine);

			// The declared version is read the same where the decimal separator is a comma.
			CultureInfo culture = CultureInfo.CurrentCulture;
			// fr-FR writes decimals with a comma, so this checks that the "DDC 1.1" header is
			// still accepted and the records after it are read.
			CultureInfo.CurrentCulture = new CultureInfo("fr-FR");
			try
			{
				Assert.Equal("jan", DdcFile.Read("DDC 1.1", "USERNAME=jan").UserName);
			}
			finally
			{
				// Restored in finally so a failed assert does not leave later tests running in
				// fr-FR.
				CultureInfo.CurrentCulture = culture;
			}
		}

		[Fact]
		public void VersionIsRaisedByOneUnlessNegative()
		{
			// 3 is read as 4, while a negative value is kept as it is.
			Assert.Equal(4, DdcFile.Read("VERSION=3").Version);
			Assert.Equal(-1, DdcFile.Read("VERSION=-1").Version);
		}

		[Fact]
		public void FileCountGivesSubCommandsThroughTheIndexer()
		{
			clsDDCCommand cmd = new clsDDCCommand(DdcFile.WriteTwoFiles(@"UNC=\\server\share\docs\first.doc", @"UNC=\\server\share\docs\second.doc"));

			Assert.Equal(2, cmd.TotalFiles);
			// Index 0 is the command itself, 1 the command embedded in the FILE record, and
			// anything past TotalFiles gives null.
			Assert.Same(cmd, cmd[0]);
			Assert.Equal(@"\\server\share\docs\second.doc", cmd[1].UncPath);
			Assert.Null(cmd[2]);
		}

		[Fact]
		public void LockIdSplitsIntoUserAndLanguage()
		{
			// LOCKID splits at '|' into user name and language, and the language is lower-cased:
			// "NL" becomes "nl".
			clsDDCCommand cmd = DdcFile.Read("LOCKID=jan|NL");
			Assert.Equal("jan", cmd.LockUserName);
			Assert.Equal("nl", cmd.UserLanguage);
		}

		[Theory]
		[InlineData("WEBDAV=http://web1/dav", clsDDCCommand.DDCFileTransferProtocol.WebDAV)]
		[InlineData("SERVERNAME=web1", clsDDCCommand.DDCFileTransferProtocol.SOAP)]
		[InlineData("USERNAME=jan", clsDDCCommand.DDCFileTransferProtocol.NonSOAP)]
		public void TransferProtocolFollowsWebDavAndServerName(string sRecord, clsDDCCommand.DDCFileTransferProtocol expected)
		{
			// A WEBDAV record gives WebDAV, SERVERNAME alone gives SOAP, and a command with
			// neither gives NonSOAP.
			Assert.Equal(expected, DdcFile.Read(sRecord).TransferProtocol);
		}

		[Theory]
		[InlineData("UPLOAD=/up", clsDDCCommand.DDCCommandType.Upload)]
		[InlineData("PDFSIGNINI=sign.ini", clsDDCCommand.DDCCommandType.SignPdf)]
		[InlineData("UNCDATASOURCE=data.xml", clsDDCCommand.DDCCommandType.MergeFile)]
		[InlineData("FILEACTION=print", clsDDCCommand.DDCCommandType.Print)]
		[InlineData("ISSIGNBATCH=1", clsDDCCommand.DDCCommandType.SignBatch)]
		[InlineData("USERNAME=jan", clsDDCCommand.DDCCommandType.Download)]
		public void CommandTypeFollowsTheKeys(string sRecord, clsDDCCommand.DDCCommandType expected)
		{
			// Each key on its own picks its type; a command with none of them is a Download.
			Assert.Equal(expected, DdcFile.Read(sRecord).CommandType);
		}

		[Fact]
		public void ValidateCheckSumComparesTheHashOfPathAndPassword()
		{
			const string sUnc = @"\\server\share\docs\report.doc";
			string sId1 = Convert.ToBase64String(Encoding.UTF8.GetBytes("secret"));
			// ID1 and ID3 are built the way the shown DornenoDecrypt and DornenoCheckPassword read
			// them, and the hash is lower-cased below because DornenoCheckPassword compares
			// ignoring case.
			string sHash = BitConverter.ToString(MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(sUnc + "secret"))).Replace("-", "");

			Assert.True(DdcFile.Read("UNC=" + sUnc, "ID1=" + sId1, "ID3=" + sHash.ToLower()).ValidateCheckSum());
			Assert.False(DdcFile.Read("UNC=" + sUnc, "ID1=" + sId1, "ID3=0123456789abcdef0123456789abcdef").ValidateCheckSum());
		}

		[Fact]
		public void LocalPathOfADocSwitchesToTheDocxOnceItExists()
		{
			// A unique file name keeps this local copy apart from those of other tests.
			clsDDCCommand cmd = DdcFile.Read(DdcFile.UniqueUnc(".doc"));
			string sDoc = cmd.LocalPath;
			Directory.CreateDirectory(Path.GetDirectoryName(sDoc));
			File.WriteAllText(sDoc, "doc");
			// While only the .doc exists, LocalPath still names it.
			Assert.Equal(sDoc, cmd.LocalPath);

			string sDocx = Path.ChangeExtension(sDoc, ".docx");
			File.WriteAllText(sDocx, "docx");
			// LocalPath switches to the .docx only after this call, once that file exists.
			cmd.CheckDocxCreatedForDoc();
			Assert.Equal(sDocx, cmd.LocalPath);
			File.Delete(sDoc);
			File.Delete(sDocx);
		}

		[Fact]
		public void GetStatusNamesTheMonitorStatus()
		{
			clsDDCCommand cmd = DdcFile.Read("USERNAME=jan");
			Assert.Equal("Opened", cmd.GetStatus());

			cmd.MonitorStatus = clsDDCCommand.DDCMonitorStatus.Updated;
			cmd.LastLocalTime = new DateTime(2026, 12, 13, 9, 30, 0);
			// An Updated status appends LastLocalTime as a short time in the current culture.
			Assert.Equal("Updated (" + cmd.LastLocalTime.ToShortTimeString() + ")", cmd.GetStatus());

			cmd.MonitorStatus = clsDDCCommand.DDCMonitorStatus.Error;
			Assert.Equal("Error", cmd.GetStatus());
		}
	}
}
