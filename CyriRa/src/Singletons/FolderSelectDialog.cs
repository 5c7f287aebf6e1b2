using System;
using System.Windows.Forms;

namespace CyriRa.FolderSelect
{
	/// <summary>
	/// Asks for a folder; FileName is the folder chosen.
	/// </summary>
	internal sealed class FolderSelectDialog
	{
		public string InitialDirectory { get; set; }

		public string Title { get; set; }

		public string FileName { get; private set; }

		public bool ShowDialog(IntPtr owner)
		{
			using (FolderBrowserDialog dialog = new FolderBrowserDialog())
			{
				dialog.Description = Title;
				dialog.SelectedPath = InitialDirectory;
				if (dialog.ShowDialog() != DialogResult.OK)
				{
					return false;
				}
				FileName = dialog.SelectedPath;
				return true;
			}
		}
	}
}
