// Stand-in for the maker's DornenoSec security library, which can't be had here. It does not
// rebuild the maker's cipher: ID1 holds the password as Base64 of its UTF-8 bytes, and ID3 holds
// the hex MD5 of the UTF-8 bytes of the UNC path followed by that password.
using System;
using System.Security.Cryptography;
using System.Text;

namespace Dorneno.DornenoSec
{
	public static class DornenoSec
	{
		public static string DornenoDecrypt(string sEncrypted)
		{
			return Encoding.UTF8.GetString(Convert.FromBase64String(sEncrypted));
		}

		public static bool DornenoCheckPassword(string sPath, string sPassWord, string sMD5Hash)
		{
			using (MD5 md5 = MD5.Create())
			{
				byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(sPath + sPassWord));
				string sHex = BitConverter.ToString(hash).Replace("-", string.Empty);
				return string.Equals(sHex, sMD5Hash, StringComparison.OrdinalIgnoreCase);
			}
		}
	}
}
