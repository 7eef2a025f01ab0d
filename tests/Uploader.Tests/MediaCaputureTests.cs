/*
 * Captures once in still mode and once in video mode through the stub camera dialog, which writes
 * a blank JPEG of the requested resolution. The saved image's size therefore shows which
 * resolution each mode passed, and its file name shows which default name each mode used.
 */
using System.Drawing;
using System.IO;
using MisaNex;
using Xunit;

namespace Uploader.Tests
{
	public class MediaCaputureTests
	{
		[Fact]
		public void CapturesAtTheResolutionOfTheMode()
		{
			SettingData setting = new SettingData();
			setting.stillResolutionWidth = 640;
			setting.stillResolutionHeight = 480;
			setting.videoResolutionWidth = 176;
			setting.videoResolutionHeight = 144;

			string photo = new MediaCaputure().CaptureCamera(null, setting);
			Assert.Equal("picture1.jpg", Path.GetFileName(photo));
			using (Image image = Image.FromFile(photo))
			{
				Assert.Equal(new Size(640, 480), image.Size);
			}

			setting.captureMode_select = 1;
			string video = new MediaCaputure().CaptureCamera(null, setting);
			// The video name has no extension, yet Image.FromFile still reads it because the stub
			// writes a JPEG in every mode.
			Assert.Equal("movie1", Path.GetFileName(video));
			using (Image image = Image.FromFile(video))
			{
				Assert.Equal(new Size(176, 144), image.Size);
			}
			File.Delete(photo);
			File.Delete(video);
		}
	}
}
