namespace CyriRa
{
	public partial class FormMain
	{
		// The grid's print settings (FormGrid); named so as not to hide Properties.Settings in FormMain's code.
		internal ViewSettings ViewSettings { get; } = new ViewSettings();
	}
}
