/*
 * Reads typed values from LINQ to XML elements and attributes, falling back to caller defaults
 * when a node is missing. It also moves an XmlReader to named elements and writes typed elements
 * through an XmlWriter. Element readers go through NullIfEmpty and the XElement explicit
 * conversions, which parse by XmlConvert rules and so do not depend on the current culture.
 * Writers format numbers, GUIDs and time spans with the invariant culture, so the output reads
 * back the same way on any machine.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Xml;
using System.Xml.Linq;

namespace Utility.Helpers
{
    public static class XmlHelper
    {
        public static string GetStringValue(this XElement element, string name)
        {
            // The explicit string conversion yields null when the child element is missing, and
            // the element's full text otherwise.
            return (string) element.Element(name);
        }

        public static int GetIntValue(this XElement element, string name,int defaultValue = 0)
        {
            // A missing child or one with no content gives defaultValue; text that is not a valid
            // integer makes the conversion throw FormatException.
            return (int?)element.Element(name).NullIfEmpty() ?? defaultValue;
        }

        /// <summary>
        /// IsEmpty is true for an element with no content, such as &lt;a/&gt;, so that element is
        /// treated like a missing one.
        /// </summary>
        public static XElement NullIfEmpty(this XElement element)
        {
            if (element == null || element.IsEmpty)
            {
                return null;
            }
            return element;
        }

        /// <summary>
        /// Visits only direct children named itemName of the first child named collectionName, in
        /// document order, and skips items with no content.
        /// </summary>
        public static void ForEachItem(this XElement element, string collectionName, string itemName, Action<XElement> loadAction)
        {
            element.Element(collectionName).IfAssigned(collectionElement =>
                                                           {
                                                               foreach (var itemElement in collectionElement.Elements(itemName).Where(el=>!el.IsEmpty))
                                                               {
                                                                   loadAction(itemElement);
                                                               }
                                                           });
        }

        public static int? GetIntValue(this XElement element, string name, int? defaultValue)
        {
            return (int?)element.Element(name).NullIfEmpty() ?? defaultValue;
        }

        public static int GetIntAttributeValue(this XElement element, string name, int defaultValue = 0)
        {
            if (element == null)
            {
                return defaultValue;
            }

            var attribute = element.Attribute(name);
            if (attribute == null)
            {
                return defaultValue;
            }
            return attribute.Value.ToInt(defaultValue);
        }

        public static int? GetIntAttributeValue(this XElement element, string name, int? defaultValue)
        {
            if (element == null)
            {
                return defaultValue;
            }

            var attribute = element.Attribute(name);
            if (attribute == null)
            {
                return defaultValue;
            }

            // The explicit int? conversion throws FormatException for text that is not an integer,
            // instead of returning the default.
            return (int?) attribute ?? defaultValue;
        }

        public static byte GetByteAttributeValue(this XElement element, string name, byte defaultValue = 0)
        {
            if (element == null)
            {
                return defaultValue;
            }

            var attribute = element.Attribute(name);
            if (attribute == null)
            {
                return defaultValue;
            }
            return attribute.Value.ToByte(defaultValue);
        }

        public static byte? GetByteAttributeValue(this XElement element, string name, byte? defaultValue)
        {
            if (element == null)
            {
                return defaultValue;
            }

            var attribute = element.Attribute(name);
            if (attribute == null)
            {
                return defaultValue;
            }

            // The checked narrowing throws OverflowException outside 0 to 255, so "300" fails
            // while "255" gives 255; non-numeric text throws FormatException first.
            byte? value = checked((byte?)(int?) attribute);

            return value ?? defaultValue;
        }

        public static DateTime? GetDateTimeAttributeValue(this XElement element, string name, DateTime? defaultValue = null)
        {
            if (element == null)
            {
                return defaultValue;
            }

            var attribute = element.Attribute(name);
            if (attribute == null)
            {
                return defaultValue;
            }

            // DateTime.Parse follows the current culture and throws FormatException on text it
            // cannot read; a present attribute never yields defaultValue.
            return DateTime.Parse(attribute.Value);
        }

        public static bool GetBoolAttributeValue(this XElement element, string name, bool defaultValue = false)
        {
            if (element == null)
            {
                return defaultValue;
            }

            var attribute = element.Attribute(name);
            if (attribute == null)
            {
                return defaultValue;
            }
            return attribute.Value.ToBoolean(defaultValue);
        }

        public static long GetLongValue(this XElement element, string name,long defaultValue = 0)
        {
            return (long?)element.Element(name).NullIfEmpty() ?? defaultValue;
        }

        public static float GetFloatValue(this XElement element, string name,float defaultValue = 0f)
        {
            return (float?)element.Element(name).NullIfEmpty() ?? defaultValue;
        }

        public static double GetDoubleValue(this XElement element, string name, double defaultValue = 0)
        {
            return (double?)element.Element(name).NullIfEmpty() ?? defaultValue;
        }
        public static double? GetDoubleValue(this XElement element, string name, double? defaultValue)
        {
            return (double?)element.Element(name).NullIfEmpty() ?? defaultValue;
        }

        public static bool GetBoolValue(this XElement element, string name, bool defaultValue = false)
        {
            return GetStringValue(element, name).ToBoolean(defaultValue);
        }

        public static T GetEnumValue<T>(this XElement element, string name) where T : struct
        {
            // ParseEnum tries an exact match, then a case-insensitive one, and gives default(T)
            // when both fail, including when the element is missing.
            return GetStringValue(element, name).ParseEnum<T>();
        }

        public static T GetEnumAttributeValue<T>(this XElement element, string name, T defaultValue) where T : struct
        {
            if (element == null)
            {
                return defaultValue;
            }

            var attribute = element.Attribute(name);
            if (attribute==null)
            {
                return defaultValue;
            }
            // An attribute that is present but does not parse gives default(T), not defaultValue,
            // because this ParseEnum overload does not receive the caller's default.
            return attribute.Value.ParseEnum<T>();
        }

        /// <summary>
        /// Throws when neither the current node nor any later sibling is an element with this name.
        /// </summary>
        public static void EnsureElementName(this XmlReader reader, string name)
        {
            if (!FindSiblingElement(reader, name))
            {
                throw new Exception("XML node {0} was not found.".FormatWith(name));
            }
        }

        public static bool FindSiblingElement(this XmlReader reader, string name)
        {
            // IsStartElement first moves past whitespace, comments and processing instructions to
            // content, then tests the name, so a reader already on the element stays put.
            if (reader.IsStartElement(name))
            {
                return true;
            }

            // When no sibling matches, ReadToNextSibling returns false and leaves the reader on
            // the parent's end tag.
            return reader.ReadToNextSibling(name);
        }

        public static bool FindDescendantElement(this XmlReader reader, string name)
        {
            if (reader.IsStartElement(name))
            {
                return true;
            }

            // A descendant found as an empty element, like <item/>, still reports false, though
            // the reader is left on it.
            return reader.ReadToDescendant(name) && !reader.IsEmptyElement;
        }

        public static void WriteCDataElement(this XmlWriter writer, string name, string text)
        {
            writer.WriteStartElement(name);
            writer.WriteCData(text);
            writer.WriteEndElement();
        }

        public static void WriteRawElement(this XmlWriter writer, string name, string data)
        {
            writer.WriteStartElement(name);
            // The data is written verbatim with no escaping, so the caller must supply well-formed
            // markup.
            writer.WriteRaw(data);
            writer.WriteEndElement();
        }

        public static void WriteElementDouble(this XmlWriter writer, string name, double data)
        {
            // Invariant formatting keeps the decimal point as a dot, so 1.5 is written as "1.5"
            // even under a culture that uses a comma.
            writer.WriteElementString(name, data.ToString(CultureInfo.InvariantCulture));
        }

        public static void WriteElementDouble(this XmlWriter writer, string name, double? data)
        {
            // A null value writes the element with no text.
            writer.WriteElementString(name, data == null ? null : data.Value.ToString(CultureInfo.InvariantCulture));
        }

        public static void WriteElementFloat(this XmlWriter writer, string name, float data)
        {
            writer.WriteElementString(name, data.ToString(CultureInfo.InvariantCulture));
        }

        public static void WriteElementFloat(this XmlWriter writer, string name, float? data)
        {
            // The float is widened to double before formatting, so its text can carry more digits
            // than the float overload prints for the same value.
            writer.WriteElementString(name, data == null ? null : ((double)data.Value).ToString(CultureInfo.InvariantCulture));
        }

        public static void WriteElementLong(this XmlWriter writer, string name, long data)
        {
            writer.WriteElementString(name, data.ToString(CultureInfo.InvariantCulture));
        }

        public static void WriteElementInt(this XmlWriter writer, string name, int data)
        {
            writer.WriteElementString(name, data.ToString(CultureInfo.InvariantCulture));
        }

        public static void WriteElementBool(this XmlWriter writer, string name, bool data)
        {
            // Booleans are written as "True" or "False".
            writer.WriteElementString(name, data.ToString(CultureInfo.InvariantCulture));
        }

        public static void WriteElementGuid(this XmlWriter writer, string name, Guid data)
        {
            // The empty format string gives the default "D" form: 32 hex digits in
            // hyphen-separated groups.
            writer.WriteElementString(name, data.ToString("", CultureInfo.InvariantCulture));
        }

        public static void WriteElementGuid(this XmlWriter writer, string name, Guid? data)
        {
            writer.WriteElementString(name, data == null ? null : data.Value.ToString("", CultureInfo.InvariantCulture));
        }

        public static void WriteElementTimeSpan(this XmlWriter writer, string name, TimeSpan data)
        {
            // A null format selects the constant "c" form, such as 1.02:03:04 for one day, two
            // hours, three minutes and four seconds.
            writer.WriteElementString(name, data.ToString(null,CultureInfo.InvariantCulture));
        }

    }
}
