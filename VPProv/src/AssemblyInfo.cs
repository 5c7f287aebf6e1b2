using System;
using System.Reflection;
using System.Runtime.InteropServices;

[assembly: AssemblyTitle("VPProv")]
[assembly: AssemblyDescription("")]
[assembly: AssemblyConfiguration("")]
[assembly: AssemblyCompany("IXVEZO")]
[assembly: AssemblyProduct("VtrendPro")]
[assembly: AssemblyCopyright("Copyright © IXVEZO 2007-2013")]
[assembly: AssemblyTrademark("")]
[assembly: AssemblyCulture("")]
[assembly: ComVisible(false)]
[assembly: Guid("fae47f17-0bba-456c-a071-ef48b3c84399")]
[assembly: AssemblyVersion("9.1.0.25")]
[assembly: AssemblyFileVersion("9.01.0025")]
