using System.Drawing;
using System.Windows.Forms;

namespace CyriRa
{
	/// <summary>
	/// The window shown while the program starts: the product name and a status line.
	/// </summary>
	internal sealed class SplashForm : Form
	{
		private readonly Label statusLabel;

		private SplashForm()
		{
			FormBorderStyle = FormBorderStyle.FixedSingle;
			ControlBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterScreen;
			ClientSize = new Size(420, 120);
			Text = Application.ProductName;
			Label titleLabel = new Label();
			titleLabel.Text = Application.ProductName;
			titleLabel.Font = new Font(Font.FontFamily, 16f, FontStyle.Bold);
			titleLabel.SetBounds(12, 16, 396, 36);
			statusLabel = new Label();
			statusLabel.SetBounds(12, 72, 396, 24);
			Controls.Add(titleLabel);
			Controls.Add(statusLabel);
		}

		internal static SplashForm CreateWithOwner(Form owner)
		{
			SplashForm splash = new SplashForm();
			splash.Owner = owner;
			splash.Show();
			Application.DoEvents();
			return splash;
		}

		internal string Status
		{
			get
			{
				return statusLabel.Text;
			}
			set
			{
				statusLabel.Text = value;
				statusLabel.Refresh();
			}
		}
	}
}
