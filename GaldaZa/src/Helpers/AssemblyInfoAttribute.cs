/*
 * Assembly-level attribute, allowed once per assembly; its string argument is not stored.
 */
using System;

namespace Helpers
{
   [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = false)]
      internal class AssemblyInfoAttribute : Attribute
   {  
      public AssemblyInfoAttribute(string str) {}
   }
}
