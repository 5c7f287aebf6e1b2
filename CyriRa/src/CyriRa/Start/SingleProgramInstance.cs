using System.Diagnostics;
using System.Threading;

namespace CyriRa
{
	/// <summary>
	/// Tells whether this is the only running program of its name, by a named mutex held for the
	/// life of the process, and brings the other program forward when it is not.
	/// </summary>
	internal sealed class SingleProgramInstance
	{
		private readonly Mutex mutex;
		private readonly bool isSingleInstance;

		internal SingleProgramInstance(string name)
		{
			mutex = new Mutex(true, name, out isSingleInstance);
		}

		internal bool IsSingleInstance
		{
			get
			{
				return isSingleInstance;
			}
		}

		internal void RaiseOtherProcess()
		{
			Process current = Process.GetCurrentProcess();
			foreach (Process process in Process.GetProcessesByName(current.ProcessName))
			{
				if (process.Id != current.Id)
				{
					Microsoft.VisualBasic.Interaction.AppActivate(process.Id);
					break;
				}
			}
		}
	}
}
