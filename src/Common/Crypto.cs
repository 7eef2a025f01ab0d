using System;
using System.IO;
using System.Security.Cryptography;

namespace Common
{
	/// <summary>
	/// The settings file's encryption: AES keyed from the key string through PBKDF2 with a salt of
	/// its own, followed by an HMAC-SHA256 over salt, IV and cipher text, so that a wrong key or a
	/// damaged file throws a CryptographicException instead of giving garbage.
	/// </summary>
	public static class Crypto
	{
		private const int SaltLength = 16;
		private const int IvLength = 16;
		private const int MacLength = 32;
		private const int Iterations = 10000;

		public static byte[] Encrypt(string key, byte[] data)
		{
			byte[] salt = new byte[SaltLength];
			using (RandomNumberGenerator random = RandomNumberGenerator.Create())
			{
				random.GetBytes(salt);
			}
			using (Aes aes = Aes.Create())
			using (MemoryStream output = new MemoryStream())
			{
				byte[] macKey;
				aes.Key = deriveKeys(key, salt, out macKey);
				aes.GenerateIV();
				output.Write(salt, 0, salt.Length);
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
			if (data.Length < SaltLength + IvLength + MacLength)
			{
				throw new CryptographicException("The data is too short.");
			}
			byte[] salt = new byte[SaltLength];
			byte[] iv = new byte[IvLength];
			Buffer.BlockCopy(data, 0, salt, 0, SaltLength);
			Buffer.BlockCopy(data, SaltLength, iv, 0, IvLength);
			int macStart = data.Length - MacLength;
			using (Aes aes = Aes.Create())
			{
				byte[] macKey;
				aes.Key = deriveKeys(key, salt, out macKey);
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
					int cipherStart = SaltLength + IvLength;
					return decryptor.TransformFinalBlock(data, cipherStart, macStart - cipherStart);
				}
			}
		}

		private static byte[] deriveKeys(string key, byte[] salt, out byte[] macKey)
		{
			using (Rfc2898DeriveBytes derive = new Rfc2898DeriveBytes(key, salt, Iterations))
			{
				byte[] aesKey = derive.GetBytes(32);
				macKey = derive.GetBytes(32);
				return aesKey;
			}
		}
	}
}
