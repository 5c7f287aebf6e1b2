using System;

namespace CyriRa
{
	public partial class FormMain
	{
		/// <summary>
		/// The program's entry point: StartApplication is the start.
		/// </summary>
		[STAThread]
		private static void Main()
		{
			StartApplication();
		}
	}
}
