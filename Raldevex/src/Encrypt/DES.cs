using System;
using System.Security.Cryptography;
using System.Text;

namespace Raldevex.Encrypt
{
	/// <summary>
	/// DES (CBC, PKCS7) of UTF-8 text to base64 and back, with the key kept here: the protocol, the
	/// stage files and the saved data share it.
	/// </summary>
	public class DES
	{
		private static readonly byte[] KEY = { 0x52, 0x61, 0x6C, 0x64, 0x65, 0x76, 0x65, 0x78 };
		private static readonly byte[] IV = { 0x13, 0x57, 0x9B, 0xDF, 0x24, 0x68, 0xAC, 0xE0 };

		private static System.Security.Cryptography.DES Create()
		{
			System.Security.Cryptography.DES des = System.Security.Cryptography.DES.Create();
			des.Key = KEY;
			des.IV = IV;
			return des;
		}

		public string Encrypt(string text)
		{
			using (System.Security.Cryptography.DES des = Create())
			{
				byte[] data = Encoding.UTF8.GetBytes(text);
				return Convert.ToBase64String(des.CreateEncryptor().TransformFinalBlock(data, 0, data.Length));
			}
		}

		/// <summary>
		/// Text that is not base64 of this key's cipher (or null) is refused with "", which the
		/// callers read as nothing saved or no answer.
		/// </summary>
		public string Decrypt(string text)
		{
			try
			{
				using (System.Security.Cryptography.DES des = Create())
				{
					byte[] data = Convert.FromBase64String(text);
					return Encoding.UTF8.GetString(des.CreateDecryptor().TransformFinalBlock(data, 0, data.Length));
				}
			}
			catch (Exception e) when (e is FormatException || e is CryptographicException || e is ArgumentNullException)
			{
				return "";
			}
		}
	}
}
