using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Common
{
	/// <summary>
	/// The settings file's encryption: AES with a random IV, followed by an HMAC-SHA256 over IV and
	/// cipher text, so that a wrong key or a damaged file throws a CryptographicException instead of
	/// giving garbage. Both keys come from one SHA-512 of the key string: the key is built into the
	/// program, so stretching it would only slow down every save.
	/// </summary>
	public static class Crypto
	{
		private const int IvLength = 16;
		private const int MacLength = 32;

		public static byte[] Encrypt(string key, byte[] data)
		{
			using (Aes aes = Aes.Create())
			using (MemoryStream output = new MemoryStream())
			{
				byte[] macKey;
				aes.Key = deriveKeys(key, out macKey);
				aes.GenerateIV();
				output.Write(aes.IV, 0, aes.IV.Length);
				using (ICryptoTransform encryptor = aes.CreateEncryptor())
				{
					byte[] cipher = encryptor.TransformFinalBlock(data, 0, data.Length);
					output.Write(cipher, 0, cipher.Length);
				}
				using (HMACSHA256 hmac = new HMACSHA256(macKey))
				{
					byte[] mac = hmac.ComputeHash(output.ToArray());
					output.Write(mac, 0, mac.Length);
				}
				return output.ToArray();
			}
		}

		public static byte[] Decrypt(string key, byte[] data)
		{
			if (data.Length < IvLength + MacLength)
			{
				throw new CryptographicException("The data is too short.");
			}
			byte[] iv = new byte[IvLength];
			Buffer.BlockCopy(data, 0, iv, 0, IvLength);
			int macStart = data.Length - MacLength;
			using (Aes aes = Aes.Create())
			{
				byte[] macKey;
				aes.Key = deriveKeys(key, out macKey);
				aes.IV = iv;
				using (HMACSHA256 hmac = new HMACSHA256(macKey))
				{
					byte[] mac = hmac.ComputeHash(data, 0, macStart);
					int difference = 0;
					for (int i = 0; i < MacLength; i++)
					{
						difference |= mac[i] ^ data[macStart + i];
					}
					if (difference != 0)
					{
						throw new CryptographicException("The key is wrong or the data is damaged.");
					}
				}
				using (ICryptoTransform decryptor = aes.CreateDecryptor())
				{
					return decryptor.TransformFinalBlock(data, IvLength, macStart - IvLength);
				}
			}
		}

		private static byte[] deriveKeys(string key, out byte[] macKey)
		{
			using (SHA512 sha = SHA512.Create())
			{
				byte[] hash = sha.ComputeHash(Encoding.UTF8.GetBytes(key));
				byte[] aesKey = new byte[32];
				macKey = new byte[32];
				Buffer.BlockCopy(hash, 0, aesKey, 0, 32);
				Buffer.BlockCopy(hash, 32, macKey, 0, 32);
				return aesKey;
			}
		}
	}
}
