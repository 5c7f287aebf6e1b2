/*
 * Holds a list of symbol date records and round-trips it through XML with XmlSerializer, either as
 * a string or via a file. The file methods wrap the string ones and log instead of throwing, so a
 * failed load leaves Dates as it was.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using Utility.Logging;

namespace DataModel
{
    public class TransitionDates
    {
        private List<ContinuousContractTransitionDateData> dates =
            new List<ContinuousContractTransitionDateData>();

        public List<ContinuousContractTransitionDateData> Dates
        {
            get { return dates; }
            set { dates = value; }
        }

        /// <summary>
        /// Deletes any existing file first, then writes the whole document. Any failure is logged
        /// and swallowed, so callers get no signal.
        /// </summary>
        public void SavedToXMLFile(string filePath)
        {
            try
            {
                if (File.Exists(filePath))
                {
                    File.Delete(filePath);
                }
                File.WriteAllText(filePath, ToXML());
            }
            catch (Exception ex)
            {
                Log.Error(ex);
            }
        }

        public string ToXML()
        {
            var serializer = new XmlSerializer(GetType());
            var stream = new StringWriter();

            serializer.Serialize(stream, this);

            return stream.ToString();
        }

        /// <summary>
        /// A missing file is only logged and leaves Dates unchanged.
        /// </summary>
        public void LoadFromXMLFile(string filePath)
        {
            if (!File.Exists(filePath))
            {
                Log.Info("TransitionDates file {0} could not be loaded", filePath);
                return;
            }

            try
            {
                var xml = File.ReadAllText(filePath);
                LoadFromXML(xml);
            }
            catch (Exception ex)
            {
                Log.Error(ex, "Error loading TransitionDates file {0}", filePath);
            }
        }

        /// <summary>
        /// Throws on malformed XML, which the file loader catches. It replaces the list reference
        /// rather than merging, so earlier references to Dates keep the old list.
        /// </summary>
        public void LoadFromXML(string xmlString)
        {
            var serializer = new XmlSerializer(GetType());
            var stream = new StringReader(xmlString);

            TransitionDates deserializedObject;
            deserializedObject = (TransitionDates) serializer.Deserialize(stream);

            Dates = deserializedObject.Dates;
        }
    }
}
