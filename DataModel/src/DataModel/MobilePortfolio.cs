/*
 * Named portfolio of mobile symbols that serialises itself to and from XML strings with
 * XmlSerializer.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace DataModel
{
    public class MobilePortfolio
    {
        public string ToXML()
        {
            var serializer = new XmlSerializer(GetType());
            var stream = new StringWriter();

            serializer.Serialize(stream, this);

            return stream.ToString();
        }

        public void LoadFromXML(string xmlString)
        {
            var serializer = new XmlSerializer(GetType());
            var stream = new StringReader(xmlString);

            MobilePortfolio deserializedObject;
            deserializedObject = (MobilePortfolio)serializer.Deserialize(stream);

           // Copies only Name and Symbols from the deserialised object; a malformed string throws.
           Name = deserializedObject.Name;
            Symbols = deserializedObject.Symbols;
        }

        public string Name;
        public List<MobileSymbol> Symbols { get; set; }

        /// <summary>
        /// Relies on Symbols being non-null, which the constructor ensures.
        /// </summary>
        public int SymbolCount
        {
            get { return Symbols.Count; }
        }
        public MobilePortfolio()
        {
            Symbols = new List<MobileSymbol>();
        }
    }

    public class MobileSymbol
    {
        public MobileContractTypes ContractType;
        public string Description;
        public int Id;
        public string MarketName;
        public string Name;
        public MobileDisplayFactor DisplayFactor;
    }
}
