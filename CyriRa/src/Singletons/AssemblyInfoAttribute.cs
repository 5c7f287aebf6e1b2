/*
 * Declares an attribute whose string argument is accepted but never stored.
 */
#region Using Directives

using System;

#endregion

namespace Singletons
{
    internal class AssemblyInfoAttribute : Attribute
    {
        public AssemblyInfoAttribute(string str)
        { }
    }
}
