/*
 * Builds the program's forms from settings data and checks the controls they show, the values they
 * read from the settings and the values they write back. Each test starts from Settings.Account,
 * which deletes the shared settings file first, so no test sees another's saved state. Controls
 * are looked up by their Name through find.
 */
using System.Windows.Forms;
using Midarex.LanmeDor.WindowsMobile.scooop;
using MisaNex;
using Xunit;

namespace Uploader.Tests
{
	public class FormTests
	{
		private static T find<T>(Form form, string name) where T : Control
		{
			// Find with true also searches nested containers; indexing [0] throws
			// IndexOutOfRangeException when no control has the name, so a renamed control fails
			// the test there.
			return (T)form.Controls.Find(name, true)[0];
		}

		[Fact]
		public void TopMenuStartsWithItsArtAndMenu()
		{
			using (TopMenu menu = new TopMenu(Settings.Account()))
			{
				Assert.Equal(new[] { "Menu", "Exit" }, new[] { menu.Menu.MenuItems[0].Text, menu.Menu.MenuItems[1].Text });
				Assert.Equal(2, menu.Menu.MenuItems[0].MenuItems.Count);
				Assert.False(find<Button>(menu, "buttonCancel").Visible);
			}
		}

		[Fact]
		public void AccountSettingsShowTheStoredAccountAndTheFolderBoxOnlyForIndexFive()
		{
			SettingData setting = Settings.Account();
			setting.dir_select = 5;
			setting.dir_direct = "MyStorage/upload";
			using (AccountSettingForm form = new AccountSettingForm(setting))
			{
				// The form is shown first because a control's Visible reads false while its form
				// is hidden, and the folder box's visibility could not be told apart otherwise.
				form.Show();
				Assert.Equal("user@example.com", find<TextBox>(form, "textMailAddress").Text);
				Assert.Equal(1, find<ComboBox>(form, "comboDevice").SelectedIndex);
				Assert.Contains("node1", find<Label>(form, "label_nodename").Text);
				TextBox folder = find<TextBox>(form, "textBoxFolder");
				Assert.True(folder.Visible);
				Assert.Equal("MyStorage/upload", folder.Text);

				// Choosing any other folder index, here 2, must hide the box while the form is
				// open.
				find<ComboBox>(form, "comboFolder").SelectedIndex = 2;
				Assert.False(folder.Visible);
			}
		}

		[Fact]
		public void CameraSettingsStoreTheModeWidthAndHeight()
		{
			SettingData setting = Settings.Account();
			using (CameraSettings form = new CameraSettings(setting))
			{
				find<RadioButton>(form, "radioButtonVideo").PerformClick();
				find<TextBox>(form, "textBoxResolutionW").Text = "640";
				find<TextBox>(form, "textBoxResolutionH").Text = "480";
			}
			// Editing the width and height boxes in video mode leaves the still width at its value
			// from Settings.Account, 1600.
			Assert.Equal(1, setting.captureMode_select);
			Assert.Equal(1600, setting.stillResolutionWidth);

			// A new SettingData loaded from the file shows that the form itself saved the changes,
			// since the test never calls save.
			SettingData loaded = new SettingData();
			loaded.load();
			Assert.Equal(1, loaded.captureMode_select);
			Assert.Equal(640, loaded.videoResolutionWidth);
			Assert.Equal(480, loaded.videoResolutionHeight);

			using (CameraSettings reopened = new CameraSettings(loaded))
			{
				Assert.True(find<RadioButton>(reopened, "radioButtonVideo").Checked);
				Assert.Equal("640", find<TextBox>(reopened, "textBoxResolutionW").Text);
				// Building the form from loaded settings must not reset the capture mode that it
				// displays.
				Assert.Equal(1, loaded.captureMode_select);
			}
		}
	}
}
