/*
 * Saves settings to the shared file, then loads them into a new SettingData, so every value goes
 * through the encrypted file and back. A damaged file must give the defaults rather than an error,
 * and Crypto itself must reject a wrong key and data that is too short.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using MisaNex;
using Xunit;

namespace Uploader.Tests
{
	public class SettingDataTests
	{
		[Fact]
		public void SavedSettingsLoadBackFromTheEncryptedFile()
		{
			SettingData saved = Settings.Account();
			saved.dev_select = 2;
			saved.dir_select = 5;
			saved.dir_direct = "MyStorage/upload";
			saved.captureMode_select = 1;
			saved.videoTimeLimit_select = 2;
			saved.mediaSave_select = 1;
			saved.videoResolutionWidth = 640;
			saved.videoResolutionHeight = 480;
			saved.bootModeDirectCamera = 1;
			saved.save();

			string onDisk = Encoding.UTF8.GetString(File.ReadAllBytes(Settings.FilePath));
			// The stored mail address must not appear in the file's bytes, which shows that the
			// file is not plain text.
			Assert.DoesNotContain("user@example.com", onDisk);

			SettingData loaded = new SettingData();
			loaded.load();
			Assert.Equal("user@example.com", loaded.mailaddr);
			Assert.Equal("secret", loaded.password);
			Assert.Equal("node1", loaded.node);
			Assert.Equal("proxy.example", loaded.proxyaddr);
			Assert.Equal(2, loaded.dev_select);
			Assert.Equal(5, loaded.dir_select);
			Assert.Equal("MyStorage/upload", loaded.getDirStringValue(loaded.dir_select));
			Assert.Equal(1, loaded.captureMode_select);
			Assert.Equal(2, loaded.videoTimeLimit_select);
			Assert.Equal(1, loaded.mediaSave_select);
			Assert.Equal(new System.Drawing.Size(640, 480), loaded.getVideoResolution());
			Assert.Equal(1, loaded.bootModeDirectCamera);
			Assert.False(loaded.isNotDone());
		}

		[Fact]
		public void DamagedFileFallsBackToTheDefaults()
		{
			SettingData saved = Settings.Account();
			saved.save();
			byte[] data = File.ReadAllBytes(Settings.FilePath);
			// Flipping one bit anywhere before the MAC changes the computed MAC, and flipping one
			// inside the MAC breaks the comparison, so the check fails in either case.
			data[data.Length / 2] ^= 1;
			File.WriteAllBytes(Settings.FilePath, data);

			SettingData loaded = new SettingData();
			// Values set before load must be replaced by the defaults too, not kept.
			loaded.mailaddr = "typed before loading";
			loaded.dev_select = 3;
			loaded.load();

			Assert.Equal("", loaded.mailaddr);
			Assert.Equal("", loaded.node);
			Assert.Equal(0, loaded.dev_select);
			Assert.True(loaded.isNotDone());
		}

		[Fact]
		public void CryptoRefusesAWrongKeyAndACutFile()
		{
			byte[] plain = Encoding.UTF8.GetBytes("3845\r\n");
			byte[] cipher = Common.Crypto.Encrypt("key", plain);

			Assert.Equal(plain, Common.Crypto.Decrypt("key", cipher));
			// A different key string gives a different SHA-512 and so a different MAC key, and the
			// MAC check throws before any decryption.
			Assert.Throws<CryptographicException>(() => Common.Crypto.Decrypt("other key", cipher));
			// The 6 plain bytes encrypt to one 16-byte AES block, so the cipher is 16 + 16 + 32 =
			// 64 bytes long; 64 − 40 = 24 bytes is below the 48-byte minimum, so Decrypt throws
			// its too-short error.
			Assert.Throws<CryptographicException>(() => Common.Crypto.Decrypt("key", new byte[cipher.Length - 40]));
		}
	}
}
