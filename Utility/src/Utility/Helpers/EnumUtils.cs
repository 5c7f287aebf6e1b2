using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;

namespace Utility.Helpers
{
    /// <summary>
    /// Represents a specific enum value.
    /// </summary>
    public class ValueDescription
    {
        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        /// <value>The value.</value>
        public object Value { get; set; }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        /// <value>The description.</value>
        public object Description { get; set; }
    }

    /// <summary>
    /// Does not allow for null types, since the underlying generic does not.
    /// http://stackoverflow.com/questions/79126/create-generic-method-constraining-t-to-an-enum
    /// </summary>
    [Obfuscation(Exclude = true)]
    public static class EnumUtils
    {
        public static IEnumerable<T> GetValues<T>()
        {
            return Enum.GetValues(typeof(T)).Cast<T>();
        }

        public static TEnum ParseEnum<TEnum>(this string enumValue) where TEnum : struct
        {
            return enumValue.ParseEnum(default(TEnum));
        }

        public static TEnum ParseEnum<TEnum>(this string enumValue, TEnum defaultValue) where TEnum : struct
        {
            TEnum result;

            if (Enum.TryParse(enumValue, out result))
            {
                return result;
            }
            if (Enum.TryParse(enumValue, true, out result))
            {
                return result;
            }
            return defaultValue;
        }

        public static TEnum? TryParseEnum<TEnum>(this string enumValue) where TEnum : struct
        {
            return enumValue.TryParseEnum(default(TEnum?));
        }

        public static TEnum? TryParseEnum<TEnum>(this string enumValue, TEnum? defaultValue) where TEnum : struct
        {
            TEnum result;

            if (Enum.TryParse(enumValue, out result))
            {
                return result;
            }
            return defaultValue;
        }

        /// <summary>
        /// Retrieves a string value for an enum value, if it has a DescriptionAttribute.  The ToString() method
        /// value is used if the DescriptionAttribute is not present.
        /// </summary>
        public static string Description(this Enum eValue)
        {
            FieldInfo field = eValue.GetType().GetField(eValue.ToString());
            if (field == null)
                return eValue.ToString();

            object[] nameAttributes = field.GetCustomAttributes(typeof(DescriptionAttribute), false);

            if (!nameAttributes.Any())
                return eValue.ToString();

            // Return the first if there was a match.
            return (nameAttributes[0] as DescriptionAttribute).Description;
        }

        public static IEnumerable<ValueDescription> GetAllValuesAndDescriptions<TEnum>()
        where TEnum : struct, IConvertible, IComparable, IFormattable
        {
            if (!typeof(TEnum).IsEnum)
            {
                throw new ArgumentException("TEnum must be an Enumeration type");
            }

            return from Enum e in Enum.GetValues(typeof(TEnum)) select new ValueDescription { Value = e, Description = e.Description() };
        }
    }
}
