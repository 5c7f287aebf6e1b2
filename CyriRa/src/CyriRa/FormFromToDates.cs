using System.Windows.Forms;
using VPUI;

namespace CyriRa
{
	/// <summary>
	/// Asks for the dates of a view's custom display range (VPUI's FromToDates); on OK the view
	/// given holds them.
	/// </summary>
	public class FormFromToDates : Form
	{
		private readonly FromToDates fromToDates = new FromToDates();

		public FormFromToDates(VPModel.View view)
		{
			View = view;
			Text = Application.ProductName;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			StartPosition = FormStartPosition.CenterParent;
			fromToDates.Dock = DockStyle.Top;
			fromToDates.InitializeControl(view);
			Button okButton = new Button();
			okButton.Text = "OK";
			okButton.DialogResult = DialogResult.OK;
			okButton.Dock = DockStyle.Bottom;
			okButton.Click += delegate
			{
				fromToDates.SetViewData();
			};
			Controls.Add(fromToDates);
			Controls.Add(okButton);
			AcceptButton = okButton;
			ClientSize = new System.Drawing.Size(fromToDates.Width, fromToDates.Height + okButton.Height);
		}

		public VPModel.View View { get; private set; }
	}
}
