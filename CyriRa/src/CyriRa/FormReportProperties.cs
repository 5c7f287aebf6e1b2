using System.Windows.Forms;

namespace CyriRa
{
	/// <summary>
	/// The report view's properties dialog (FormReport.Properties): it holds a copy of the view, which the
	/// report applies when the dialog is closed with OK. Its pages are not in the repository: it shows none.
	/// </summary>
	public class FormReportProperties : Form
	{
		public FormReportProperties(VPModel.View view)
		{
			View = view;
			Text = Singletons.UiResources.CyriRaReport;
		}

		public event ApplyProperties FireApplyProperties;

		public VPModel.View View { get; private set; }
	}
}
