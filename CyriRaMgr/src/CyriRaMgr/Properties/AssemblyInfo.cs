using System.Reflection;
using System.Runtime.CompilerServices;

// Read by Product: product name, product version, licence permutation id, allowed version.
[assembly: AssemblyConfiguration("CyriRa,1.0.0.0,,1.0")]
[assembly: InternalsVisibleTo("Tests")]
