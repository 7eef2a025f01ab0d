using System;
using System.IO;
using System.Windows.Forms;
using Microsoft.WindowsMobile.Forms;
using Midarex.LanmeDor.WindowsMobile.scooop;
using MisaNex.Properties;

namespace MisaNex
{
	/// <summary>
	/// Takes a photo or a video with the handset's camera, as the camera settings ask.
	/// </summary>
	public class MediaCaputure
	{
		/// <summary>
		/// Indexed by stillQuality_select, in the order of CameraSettings' quality list.
		/// </summary>
		private static readonly CameraCaptureStillQuality[] stillQualities = {
			CameraCaptureStillQuality.High, CameraCaptureStillQuality.Normal, CameraCaptureStillQuality.Low };

		/// <summary>
		/// Seconds, indexed by videoTimeLimit_select in the order of CameraSettings' time limit
		/// list; 0 is no limit.
		/// </summary>
		private static readonly int[] videoTimeLimits = {
			int.Parse(AccountSettingForm.misanexDefaultVideoTimeLimit), 60, 0 };

		/// <summary>
		/// Returns the captured file's path, or null when the capture was cancelled or failed; a
		/// failure has been shown to the user.
		/// </summary>
		public string CaptureCamera(Form owner, SettingData setting)
		{
			using (CameraCaptureDialog camera = new CameraCaptureDialog())
			{
				try
				{
					camera.Owner = owner;
					camera.InitialDirectory = AccountSettingForm.misanexDefaultInitialDirectory;
					camera.Title = AccountSettingForm.misanexDefaultTitle;
					if (setting.captureMode_select == 0)
					{
						camera.Mode = CameraCaptureMode.Still;
						camera.DefaultFileName = AccountSettingForm.misanexDefaultPictureFileName + AccountSettingForm.misanexDefaultPictureExtension;
						camera.Resolution = setting.getCameraResolution();
						camera.StillQuality = stillQualities[setting.stillQuality_select];
					}
					else
					{
						camera.Mode = CameraCaptureMode.VideoWithAudio;
						camera.DefaultFileName = AccountSettingForm.misanexDefaultVideoFileName;
						camera.Resolution = setting.getVideoResolution();
						camera.VideoTimeLimit = TimeSpan.FromSeconds(videoTimeLimits[setting.videoTimeLimit_select]);
					}
					if (camera.ShowDialog() == DialogResult.OK)
					{
						return camera.FileName;
					}
				}
				catch (ArgumentException)
				{
					showError(Resources.ErrorCaptureMode);
				}
				catch (OutOfMemoryException)
				{
					showError(Resources.ErrorOutOfMemory);
				}
				catch (InvalidOperationException)
				{
					showError(Resources.InvalidCamera);
				}
				catch (IOException)
				{
					showError(Resources.ErrorFileCreate);
				}
				catch (Exception)
				{
					showError(Resources.ErrorUnknown);
				}
			}
			return null;
		}

		private static void showError(string message)
		{
			MessageBox.Show(message, "Scooop", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
		}
	}
}
