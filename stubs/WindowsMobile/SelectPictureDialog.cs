// Stand-in for the handset SDK's picture picker, which can't be had here: it hands on to
// Windows Forms' OpenFileDialog, with only the members that TopMenu calls.
using System;
using System.Windows.Forms;

namespace Microsoft.WindowsMobile.Forms
{
	public class SelectPictureDialog : IDisposable
	{
		private readonly OpenFileDialog dialog = new OpenFileDialog();

		public Form Owner { get; set; }

		/// <summary>
		/// The handset matches the patterns whatever the case of a file's name, Mono's dialog only
		/// as they are written, so each pattern is also given in lower case.
		/// </summary>
		public string Filter
		{
			set
			{
				string[] parts = value.Split('|');
				for (int i = 1; i < parts.Length; i += 2)
				{
					parts[i] += ";" + parts[i].ToLowerInvariant();
				}
				dialog.Filter = string.Join("|", parts);
			}
		}

		public string FileName
		{
			get { return dialog.FileName; }
		}

		public DialogResult ShowDialog()
		{
			return dialog.ShowDialog(Owner);
		}

		public void Dispose()
		{
			dialog.Dispose();
		}
	}
}
