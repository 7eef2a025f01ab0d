using System;
using System.Drawing;

namespace MisaNex
{
	/// <summary>
	/// Scales an image by one factor. Given a width and height, the image is fitted inside them and
	/// centred on a bitmap of that size: Offsetx and Offsety are where it begins, ZoomRate the factor.
	/// Given a zoom rate, the bitmap is the image scaled by it.
	/// </summary>
	public class ResizeImage
	{
		public Bitmap ResizedBitmap;
		public int Offsetx;
		public int Offsety;
		public double ZoomRate;

		public ResizeImage(Image image, int width, int height)
		{
			ZoomRate = Math.Min((double)width / image.Width, (double)height / image.Height);
			int scaledWidth = (int)(image.Width * ZoomRate);
			int scaledHeight = (int)(image.Height * ZoomRate);
			Offsetx = (width - scaledWidth) / 2;
			Offsety = (height - scaledHeight) / 2;
			ResizedBitmap = new Bitmap(width, height);
			drawScaled(image, new Rectangle(Offsetx, Offsety, scaledWidth, scaledHeight));
		}

		public ResizeImage(Image image, double zoomRate)
		{
			ZoomRate = zoomRate;
			int scaledWidth = Math.Max(1, (int)(image.Width * zoomRate));
			int scaledHeight = Math.Max(1, (int)(image.Height * zoomRate));
			ResizedBitmap = new Bitmap(scaledWidth, scaledHeight);
			drawScaled(image, new Rectangle(0, 0, scaledWidth, scaledHeight));
		}

		private void drawScaled(Image image, Rectangle destination)
		{
			using (Graphics g = Graphics.FromImage(ResizedBitmap))
			{
				g.DrawImage(image, destination);
			}
		}
	}
}
