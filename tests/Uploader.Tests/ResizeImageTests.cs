/*
 * Checks ResizeImage's fitting and centring with worked sizes. A 240×268 image in 480×600 takes
 * min(2.0, 2.24) = 2.0 and scales to 480×536, so Offsety = (600 − 536) / 2 = 32. In 640×134 it
 * takes min(2.67, 0.5) = 0.5 and scales to 120×134, so Offsetx = (640 − 120) / 2 = 260.
 */
using System.Drawing;
using MisaNex;
using Xunit;

namespace Uploader.Tests
{
	public class ResizeImageTests
	{
		[Fact]
		public void FitsTheImageByOneFactorAndCentresIt()
		{
			using (Bitmap portrait = new Bitmap(240, 268))
			{
				ResizeImage tall = new ResizeImage(portrait, 480, 600);
				Assert.Equal(2.0, tall.ZoomRate);
				Assert.Equal(0, tall.Offsetx);
				Assert.Equal(32, tall.Offsety);
				Assert.Equal(new Size(480, 600), tall.ResizedBitmap.Size);

				ResizeImage wide = new ResizeImage(portrait, 640, 134);
				Assert.Equal(0.5, wide.ZoomRate);
				Assert.Equal(260, wide.Offsetx);
				Assert.Equal(0, wide.Offsety);
			}
		}

		[Fact]
		public void ScalesTheImageByAGivenRate()
		{
			using (Bitmap cursor = new Bitmap(232, 190))
			{
				// 232 × 0.5 = 116 and 190 × 0.5 = 95.
				ResizeImage half = new ResizeImage(cursor, 0.5);
				Assert.Equal(new Size(116, 95), half.ResizedBitmap.Size);
			}
		}
	}
}
