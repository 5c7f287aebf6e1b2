using System;
using System.Linq;
using Utility.Helpers;
using Utility.Logging;

namespace Shared
{
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Reflection;
    using Utility;

    /// <summary>
    /// Various reusable utility methods... available to everyone!!!
    /// </summary>
    public static class Functions
    {
        /// <summary>
        /// Method to retrieve the description of an enumeration value via an extention method.
        /// </summary>
        /// <param name="value">The enumeration value to retrieve the descritpion from.</param>
        /// <returns>String value of the description</returns>
        public static string GetDescription(this Enum value)
        {
            // Get the Description attribute value for the enum value
            Type type = value.GetType();
            string name = Enum.GetName(type, value);

             string result = name == null ? value.ToString() : ToProperCase(name);
            if (name != null)
            {
                FieldInfo field = type.GetField(name);
                if (field != null)
                {
                    DescriptionAttribute attr = Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute)) as DescriptionAttribute;
                    if (attr != null)
                        result = attr.Description;
                }
            }

            return result;
        } // GetDescription

        public static TAttribute GetAttribute<TAttribute>(this Enum value) where TAttribute : Attribute
        {
            var type = value.GetType();
            var name = Enum.GetName(type, value);
            return type.GetField(name) // I prefer to get attributes this way
                .GetCustomAttributes(false)
                .OfType<TAttribute>()
                .SingleOrDefault();
        }
        
        public static bool IsValidToShow(this Enum value)
        {
            if (value.GetAttribute<ListBindableAttribute>() == null)
                return true;
            return value.GetAttribute<ListBindableAttribute>().ListBindable;
        }

        /// <summary>
        /// Method to retrieve the description of an enumeration value passed as an IConvertible.
        /// </summary>
        /// <param name="value">The enumeration value to retrieve the descritpion from.</param>
        /// <returns>String value of the description</returns>
        public static string GetDescription(IConvertible value)
        {
            Type enumType = value.GetType();
            string enumName = Enum.GetName(enumType, value);

            string description = enumName == null ? value.ToString() : ToProperCase(enumName);
            if (enumName != null)
            {
                FieldInfo enumField = enumType.GetField(enumName);
                if (enumField != null)
                {
                    DescriptionAttribute descriptionAttribute = Attribute.GetCustomAttribute(enumField, typeof(DescriptionAttribute)) as DescriptionAttribute;
                    if (descriptionAttribute != null)
                        description = descriptionAttribute.Description;
                }
            }

            return description;
        } // GetDescription

        /// <summary>
        /// Method to retrieve a list of description values of an IConvertible derived enumeration
        /// Sample call:  'List<string> listOfDescriptions = Functions.GetDescriptions<State_Fields_enum>();'
        /// </summary>
        /// <typeparam name="T">IConvertible derived enumeration type.</typeparam>
        /// <returns>A list of string values of descritpions</returns>
        public static List<string> GetDescriptions<T>() where T : IConvertible
        {
            List<string> listOfDescriptions = new List<string>();

            foreach (T currentEnumValue in Enum.GetValues(typeof(T)).Cast<T>())
            {
                listOfDescriptions.Add(GetDescription(currentEnumValue));
            }

            return listOfDescriptions;
        }

        /// <summary>
        /// Method to retrieve an enumeration value from a string value
        /// </summary>
        /// <typeparam name="T">The type of value.</typeparam>
        /// <param name="value">The value to retrieve from.</param>
        /// <returns>An enumerator of type T</returns>
        /// <exception cref="ArgumentException"><paramref name="value"/> does not exist in the enumeration</exception>
        public static T GetEnumFromDescription<T>(String value)
        {
            if (value != null)
            {
                if (Enum.IsDefined(typeof(T), value))
                    return (T)Enum.Parse(typeof(T), value, true);
                else
                {
                    string[] names = Enum.GetNames(typeof(T));
                    foreach (string name in names)
                    {
                        object diEnum = Enum.Parse(typeof(T), name);

                        if (value == GetDescription((Enum)diEnum))
                            return (T)diEnum;
                    }
                }
            }

            throw new ArgumentException("The value '" + value + "' does not match a valid enum name or description.");
        }

        /// <summary>
        /// Compares two values.
        /// </summary>
        /// <typeparam name="T">Type of the values.</typeparam>
        /// <param name="value1">The first value.</param>
        /// <param name="value2">The second value.</param>
        /// <returns>
        /// &lt; 0 if value1 is less than value2;
        /// 0 if value1 equals value2;
        /// &gt; 0 if value1 is greater than value2.
        /// </returns>       
        public static int Compare<T>(T value1, T value2)
        {
            int result = 0;

            if (!Equals(value1, value2))
                result = Comparer<T>.Default.Compare(value1, value2);

            return result;
        }

        /// <summary>
        /// Converts a value in all uppercase separated by underscores into a propertycase value.
        /// e.g. NAME would become Name
        /// e.g. SECOND_NAME  would become Second Name.
        /// </summary>
        /// <param name="name">The name to convert.</param>
        /// <returns>The converted name.</returns>
        public static string ToDisplayName(string name)
        {
            name = name.Replace("_", " ");

            name = name.Trim();
            if (name.Length > 1)
            {
                name = name.Substring(0, 1).ToUpper() + name.Substring(1);
            }
            else
            {
                name = name.ToUpper();
            }

            bool lowercaseFound = false;
            for (int i = 1; i < name.Length; i++)
            {
                if (name[i].ToString().Equals(name[i].ToString().ToLower()))
                {
                    lowercaseFound = true;
                }

                if (name[i].ToString().Equals(name[i].ToString().ToUpper()))
                {
                    if (lowercaseFound)
                    {
                        // add a space
                        name = string.Format("{0} {1}", name.Substring(0, i), name.Substring(i));
                        i++;
                    }

                    lowercaseFound = false;
                }
            }

            name = name.Replace("  ", " "); // in case we added "Add Row"

            return name;
        }

        /// <summary>
        /// Converts a value in all uppercase separated by underscores into a propertycase value.
        /// e.g. NAME would become Name
        /// e.g. SECOND_NAME  would become Second Name.
        /// </summary>
        /// <param name="name">The name to convert.</param>
        /// <returns>The converted name.</returns>
        public static string ToProperCase(string name)
        {
            name = ToDisplayName(name);

            name = name.Trim();
            for (int x = 0; x < name.Length - 1; x++)
            {
                if (name.Substring(x, 1) == " ")
                {
                    name = name.Substring(0, x + 1) + name.Substring(x + 1, 1).ToUpper() +
                           name.Substring(x + 2);
                }
            }

            return name;
        }

        /// <summary>
        /// Converts an enum of type T to dictionary of string values.
        /// Note: Enums of type long, uint, and ulong will not work due to use of cast of a type of int.
        /// </summary>
        /// <typeparam name="T">Type of Enum to convert.</typeparam>
        /// <returns>Dictionary of key-value based on enum names and values</returns>
        public static Dictionary<long, string> GetEnumAsDictionary<T>()
        {
            Type type = typeof(T);
            return GetEnumAsDictionary(type);
        }
        public static Dictionary<long, string> GetEnumAsDictionary<T>(bool limitToList)
        {
            Type type = typeof(T);
            return GetEnumAsDictionary(type, limitToList);
        }
                
            
        public static Dictionary<long, string> AsDictionary(this Enum value)
        {
            Dictionary<long, string> result = new Dictionary<long, string>();
            
            Type type = value.GetType();

            foreach (var e in Enum.GetValues(type))
            {
                result[(int)e] = ((Enum)e).GetDescription();
            }

            return result;
        }

        public static Dictionary<long, string> GetEnumAsDictionary(Type type, bool limitList)
        {
            Dictionary<long, string> result = new Dictionary<long, string>();

            if (type.IsEnum)
            {
                foreach (var e in Enum.GetValues(type))
                {
                    if (limitList)
                    {
                        if (((Enum)e).IsValidToShow())
                        {
                            result[(int)e] = ((Enum)e).GetDescription();
                        }
                    }
                    else
                    {
                        result[(int)e] = ((Enum)e).GetDescription();
                    }
                }
            }

            return result;
        }     
        

        /// <summary>
        /// Converts an enum of type T to dictionary of string values.
        /// </summary>
        /// <param name="type">Type object of enum to convert.</param>
        /// <returns>Dictionary of key-value based on enum names and values</returns>
        public static Dictionary<long, string> GetEnumAsDictionary(Type type)
        {
            Dictionary<long, string> result = new Dictionary<long, string>();

            if (type.IsEnum)
            {
                foreach (var e in Enum.GetValues(type))
                {
                    result[(int)e] = ((Enum)e).GetDescription();
                }
            }

            return result;
        }

        /// <summary>
        /// Sets our data value overriding defaults
        /// </summary>
        /// <typeparam name="T">The type of the object we are comparing and setting</typeparam>
        /// <param name="value1">The value to be set</param>
        /// <param name="value2">The value to go by</param>
        public static void SetDataValue<T>(ref T value1, T value2, bool isNullable = true)
        {
            string strValue1 = null;
            string strValue2 = null;
            if (value1 == null)
                strValue1 = "";
            else
                strValue1 = value1.ToString().Trim();
            if (value2 == null)
                strValue2 = "";
            else
                strValue2 = value2.ToString().Trim();

            if (strValue1 != strValue2)
            {
                // if the value is set to empty string, reset it to null if Nullable property
                // is set
                if (isNullable == true && strValue2.Length == 0)
                    value2 = default(T);
                value1 = value2;
            }
        }

        /// <summary>
        /// Used to determine if string is a valid date object
        /// </summary>
        /// <param name="inputDate">String object to check if valid date</param>
        /// <returns>Boolean value used to determine if string is a valid date</returns>
        public static bool IsDate(string inputDate)
        {
            DateTime dt;
            return DateTime.TryParse(inputDate, out dt);
        }

        /// <summary>
        /// Launch URL with default browser
        /// </summary>
        /// <param name="url">The valid URL we wish to navigate to</param>
        /// <exception cref="Exception">The full qualified URL could not be found</exception>
        public static void NavigateToURL(string url)
        {
            using (var currentProcess = new Process())
            if (URLValidation.IsValidUrl(url))
            {
                currentProcess.StartInfo.UseShellExecute = true;
                currentProcess.StartInfo.FileName = url;
                currentProcess.Start();
            }
            else
            {
                throw new Exception("URL is malformed or missing.");
            }
        }

        /// <summary>
        /// Converts the provided string object into a byte array
        /// </summary>
        /// <param name="str">The object we wish to convert</param>
        /// <returns>A byte array object</returns>
        public static byte[] GetBytes(string str)
        {
            byte[] bytes = new byte[str.Length * sizeof(char)];
            System.Buffer.BlockCopy(str.ToCharArray(), 0, bytes, 0, bytes.Length);
            return bytes;
        }

        /// <summary>
        /// Converts the provided byte array into a string object
        /// </summary>
        /// <param name="bytes">The byte array we wish to convert</param>
        /// <returns>A string object</returns>
        public static string GetString(byte[] bytes)
        {
            char[] chars = new char[bytes.Length / sizeof(char)];
            System.Buffer.BlockCopy(bytes, 0, chars, 0, bytes.Length);
            return new string(chars);
        }
    }
}
