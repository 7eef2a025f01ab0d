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

		public string Filter
		{
			get { return dialog.Filter; }
			set { dialog.Filter = value; }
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
