namespace CyriRa
{
	public partial class FormMain
	{
		private static void SetSplashStatus(string text)
		{
			if (sessionHandle != null)
			{
				sessionHandle.Status = text;
			}
		}

		private static void CloseSplash()
		{
			if (sessionHandle != null)
			{
				sessionHandle.Hide();
			}
		}

		private static void ShowSplash()
		{
			if (sessionHandle != null)
			{
				sessionHandle.Show();
			}
		}
	}
}
