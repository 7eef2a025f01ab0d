// Stand-in for the handset SDK's camera dialog; the camera is a device that can't be had here.
// With only the members that MisaNex.MediaCaputure calls, ShowDialog takes no picture: it writes
// a blank JPEG of the requested Resolution as DefaultFileName in InitialDirectory (the temp folder
// when that is null), sets FileName and answers OK, in every mode.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;

namespace Microsoft.WindowsMobile.Forms
{
	public enum CameraCaptureMode
	{
		Still,
		VideoOnly,
		VideoWithAudio
	}

	public enum CameraCaptureStillQuality
	{
		Default,
		Low,
		Normal,
		High
	}

	public class CameraCaptureDialog : IDisposable
	{
		public Form Owner { get; set; }
		public string InitialDirectory { get; set; }
		public string DefaultFileName { get; set; }
		public string Title { get; set; }
		public Size Resolution { get; set; }
		public CameraCaptureMode Mode { get; set; }
		public CameraCaptureStillQuality StillQuality { get; set; }
		public TimeSpan VideoTimeLimit { get; set; }
		public string FileName { get; private set; }

		public DialogResult ShowDialog()
		{
			string path = Path.Combine(InitialDirectory ?? Path.GetTempPath(), DefaultFileName);
			using (Bitmap picture = new Bitmap(Resolution.Width, Resolution.Height))
			using (FileStream file = File.Create(path))
			{
				picture.Save(file, ImageFormat.Jpeg);
			}
			FileName = path;
			return DialogResult.OK;
		}

		public void Dispose()
		{
		}
	}
}
