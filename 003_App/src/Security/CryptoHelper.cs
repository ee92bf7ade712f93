using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Security
{
	/// <summary>
	/// Encrypts the text posted to the web service and decrypts its answers: AES with a random IV
	/// put before the cipher text, all as Base64. The service's own key is not part of these
	/// sources; this key is shared with the local stand-in service (stubs/).
	/// </summary>
	public static class CryptoHelper
	{
		private static readonly byte[] key = SHA256.Create().ComputeHash(Encoding.UTF8.GetBytes(typeof(CryptoHelper).FullName));

		public static string Encrypt(string text)
		{
			using (Aes aes = Aes.Create())
			{
				aes.Key = key;
				aes.GenerateIV();
				using (MemoryStream output = new MemoryStream())
				{
					output.Write(aes.IV, 0, aes.IV.Length);
					using (CryptoStream crypto = new CryptoStream(output, aes.CreateEncryptor(), CryptoStreamMode.Write))
					{
						byte[] plain = Encoding.UTF8.GetBytes(text);
						crypto.Write(plain, 0, plain.Length);
					}
					return Convert.ToBase64String(output.ToArray());
				}
			}
		}

		public static string Decrypt(string text)
		{
			byte[] data = Convert.FromBase64String(text);
			using (Aes aes = Aes.Create())
			{
				aes.Key = key;
				byte[] iv = new byte[aes.BlockSize / 8];
				Array.Copy(data, iv, iv.Length);
				aes.IV = iv;
				using (MemoryStream input = new MemoryStream(data, iv.Length, data.Length - iv.Length))
				using (CryptoStream crypto = new CryptoStream(input, aes.CreateDecryptor(), CryptoStreamMode.Read))
				using (StreamReader reader = new StreamReader(crypto, Encoding.UTF8))
				{
					return reader.ReadToEnd();
				}
			}
		}
	}
}
