/*
 * Fetches the first attribute of type T declared directly on an assembly or a member, and returns
 * null when the target is null or carries none.
 */
using System;
using System.Linq;
using System.Reflection;

namespace Utility.Helpers
{
    public static class ReflectioHelper
    {
        public static T GetAttribute<T>(this Assembly assembly) where T : Attribute
        {
            if (assembly == null)
            {
                return default(T);
            }

            // Inherited attributes are not searched; OfType drops anything that is not T, and
            // FirstOrDefault picks one when several are present.
            return assembly.GetCustomAttributes(typeof(T), false)
                .OfType<T>()
                .FirstOrDefault();
        }

        public static T GetAttribute<T>(this MemberInfo member) where T : Attribute
        {
            if (member == null)
            {
                return default(T);
            }

            return member.GetCustomAttributes(typeof(T), false)
                .OfType<T>()
                .FirstOrDefault();
        }
    }
}
