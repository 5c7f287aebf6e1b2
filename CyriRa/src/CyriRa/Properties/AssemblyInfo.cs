using System.Reflection;
using System.Runtime.CompilerServices;

// Read by the start (AssemblyDescription is the product name), PathManager and Log (company and product folders).
[assembly: AssemblyTitle("CyriRa")]
[assembly: AssemblyDescription("CyriRa")]
[assembly: AssemblyCompany("IXVEZO")]
[assembly: AssemblyProduct("CyriRa")]
[assembly: AssemblyVersion("1.0.0.0")]
[assembly: AssemblyFileVersion("1.0.0.0")]
[assembly: InternalsVisibleTo("Tests")]
