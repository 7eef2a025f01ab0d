using System.IO;
using MisaNex;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Uploader.Tests
{
	/// <summary>
	/// The settings file that SettingData keeps beside the program, which the tests share.
	/// </summary>
	static class Settings
	{
		public static string FilePath
		{
			get { return Path.Combine(Path.GetDirectoryName(typeof(SettingData).Assembly.Location), "Uploader.dat"); }
		}

		public static SettingData Fresh()
		{
			File.Delete(FilePath);
			return new SettingData();
		}

		/// <summary>
		/// Fresh settings holding a checked account.
		/// </summary>
		public static SettingData Account()
		{
			SettingData setting = Fresh();
			setting.mailaddr = "user@example.com";
			setting.password = "secret";
			setting.node = "node1";
			setting.proxyaddr = "proxy.example";
			setting.dev_select = 1;
			return setting;
		}
	}
}
