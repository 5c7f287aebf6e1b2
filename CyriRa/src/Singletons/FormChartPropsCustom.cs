using System;
using System.Windows.Forms;
using VPModel;

namespace Singletons
{
	/// <summary>
	/// The chart properties' trend-pairs editor (IndicatorSettingsForm.EditTrendLinesClick): the dialog
	/// the properties open with the pairs' indicators; OK makes the properties read the pairs again.
	/// </summary>
	internal sealed class FormChartPropsCustom : Form
	{
		public FormChartPropsCustom(params ChartIndicator[] indicators)
		{
			Button ok = new Button();
			ok.Text = "OK";
			ok.DialogResult = DialogResult.OK;
			Button cancel = new Button();
			cancel.Text = "Cancel";
			cancel.DialogResult = DialogResult.Cancel;
			cancel.Left = ok.Right + 8;
			Controls.Add(ok);
			Controls.Add(cancel);
			AcceptButton = ok;
			CancelButton = cancel;
		}
	}
}
