using System.Windows.Forms;

namespace CyriRa
{
	/// <summary>
	/// The download wizard's message box.
	/// </summary>
	internal static class MessageDlg
	{
		internal static DialogResult Show(string text)
		{
			return MessageBox.Show(text);
		}
	}
}
