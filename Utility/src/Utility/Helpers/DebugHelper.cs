/*
 * Checks in debug builds that a named instance property exists on an object, and throws when it is
 * absent.
 */
using System;
using System.Diagnostics;
using System.Reflection;

namespace Utility.Helpers
{
    public static class DebugHelper
    {
        /// <summary>
        /// The Conditional attribute removes every call, along with the evaluation of its
        /// arguments, from builds compiled without DEBUG.
        /// </summary>
        [Conditional("DEBUG")]
        public static void VerifyPropertyExists(object source, string propertyName)
        {
            if (StringHelper.IsEmpty(propertyName))
            {
                return;
            }

            Type type = source.GetType();
            PropertyInfo property = type.GetProperty(propertyName, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public);
            if (property == null)
            {
                throw new Exception("{0} is not a property of {1}".FormatWith(propertyName, type.FullName));
            }
        }
    }
}
