using System.Runtime.CompilerServices;

namespace CyriRa
{
	/// <summary>
	/// Runs the module's static initialisation before the program starts.
	/// </summary>
	internal static class ModuleGuard
	{
		internal static void Initialize()
		{
			RuntimeHelpers.RunModuleConstructor(typeof(ModuleGuard).Module.ModuleHandle);
		}
	}
}
