using System.Windows.Forms;

namespace Singletons
{
	/// <summary>
	/// Asks for a workspace's new name.
	/// </summary>
	internal sealed class FormRename : Form
	{
		private readonly TextBox nameBox = new TextBox();
		private readonly HelpProvider helpProvider = new HelpProvider();

		public FormRename()
		{
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new System.Drawing.Size(320, 84);
			nameBox.SetBounds(12, 12, 296, 24);
			Button okButton = new Button();
			okButton.Text = "OK";
			okButton.DialogResult = DialogResult.OK;
			okButton.SetBounds(152, 48, 75, 24);
			Button cancelButton = new Button();
			cancelButton.Text = "Cancel";
			cancelButton.DialogResult = DialogResult.Cancel;
			cancelButton.SetBounds(233, 48, 75, 24);
			Controls.AddRange(new Control[] { nameBox, okButton, cancelButton });
			AcceptButton = okButton;
			CancelButton = cancelButton;
		}

		public HelpProvider HelpProvider
		{
			get
			{
				return helpProvider;
			}
		}

		public string NewName
		{
			get
			{
				return nameBox.Text;
			}
			set
			{
				nameBox.Text = value;
			}
		}
	}
}
