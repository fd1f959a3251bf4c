using System;
using System.IO;
using System.Linq;
using System.Text;
using TelreNor;

namespace TelreNor.Tests
{
	/// <summary>
	/// Writes .ddc command files: a record is one length byte and that many bytes.
	/// </summary>
	public static class DdcFile
	{
		public static byte[] Records(params string[] records)
		{
			return records.SelectMany(r => new[] { (byte)Encoding.UTF8.GetByteCount(r) }.Concat(Encoding.UTF8.GetBytes(r))).ToArray();
		}

		public static string Write(byte[] content)
		{
			string sPath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".ddc");
			File.WriteAllBytes(sPath, content);
			return sPath;
		}

		/// <summary>
		/// Reads a command made of these records, ended by "end".
		/// </summary>
		public static clsDDCCommand Read(params string[] records)
		{
			return new clsDDCCommand(Write(Records(records.Concat(new[] { "end" }).ToArray())));
		}

		/// <summary>
		/// Writes a command of FILECOUNT=2: the first file's records, then a FILE record that holds
		/// the second file's whole command.
		/// </summary>
		public static string WriteTwoFiles(string sFirstRecord, params string[] secondRecords)
		{
			byte[] file = Records(secondRecords.Concat(new[] { "end" }).ToArray());
			return Write(Records(sFirstRecord, "FILECOUNT=2", "FILE=" + file.Length).Concat(file).Concat(Records("end")).ToArray());
		}

		/// <summary>
		/// A UNC path whose local copy no other test uses.
		/// </summary>
		public static string UniqueUnc(string sExtension)
		{
			return @"UNC=\\server\share\docs\" + Guid.NewGuid().ToString("N") + sExtension;
		}
	}
}
