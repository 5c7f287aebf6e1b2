/*
 * Describes one intelliscan indicator: name, heading, group and subgroup, ordinal, data type,
 * calculation text, a comma-separated list of indicator types and a stored hash. Loading from a
 * DataRow first fills the fields through the base class. It then sets IsValid by comparing the
 * stored hash with one recomputed from Id, Ordinal and GroupType. Indicators and IsValid are
 * outside the data contract, so serialization does not carry them; IsValid is set from the row in
 * CopyFrom.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Runtime.Serialization;

namespace VPModel
{
    [DataContractAttribute]
    public class IntelliscanIndicator : UserDataEntity
    {
        private string name;
        private string heading;
        private EIndicatorGroupType groupType;
        private int ordinal;
        private string dataType;
        private string calc;
        /// <summary>
        /// Comma-separated EIndicatorType names, parsed by GetEIndicatorTypes.
        /// </summary>
        private string indicators;
        private ulong hash;
        private bool isValid;
        private bool isDefault;
        private int subGroup;

        public IntelliscanIndicator()
        { }

        public override Entity New()
        {
            return new IntelliscanIndicator();
        }

        [DataMemberAttribute]
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        [DataMemberAttribute]
        public string Heading
        {
            get { return heading; }
            set { heading = value; }
        }

        [DataMemberAttribute]
        public EIndicatorGroupType GroupType
        {
            get { return groupType; }
            set { groupType = value; }
        }

        [DataMemberAttribute]
        public int Ordinal
        {
            get { return ordinal; }
            set { ordinal = value; }
        }

        [DataMemberAttribute]
        public string DataType
        {
            get { return dataType; }
            set { dataType = value; }
        }

        [DataMemberAttribute]
        public string Calc
        {
            get { return calc; }
            set { calc = value; }
        }

        [IgnoreDataMember]
        public string Indicators
        {
            get { return indicators; }
            set { indicators = value; }
        }

        [DataMemberAttribute]
        public ulong Hash
        {
            get { return hash; }
            set { hash = value; }
        }

        [IgnoreDataMember]
        public bool IsValid
        {
            get { return isValid; }
            set { isValid = value; }
        }

        [DataMemberAttribute]
        public bool IsDefault
        {
            get { return isDefault; }
            set { isDefault = value; }
        }

        [DataMemberAttribute]
        public int SubGroup
        {
            get { return subGroup; }
            set { subGroup = value; }
        }

        public new IntelliscanIndicator Clone()
        {
            return MemberwiseClone() as IntelliscanIndicator;
        }

        /// <summary>
        /// Copies every field into an existing instance, including IsValid, so a copy keeps its
        /// source's validity without rechecking the hash.
        /// </summary>
        public static void Copy(IntelliscanIndicator source, IntelliscanIndicator dest)
        {
            dest.id = source.id;
            dest.name = source.name;
            dest.heading = source.heading;
            dest.groupType = source.groupType;
            dest.subGroup = source.subGroup;
            dest.ordinal = source.ordinal;
            dest.dataType = source.dataType;
            dest.calc = source.calc;
            dest.Indicators = source.Indicators;
            dest.hash = source.hash;
            dest.isValid = source.isValid;
            dest.isDefault = source.isDefault;
        }

        /// <summary>
        /// Returns an empty list when Indicators is null or empty. Two valid names separated by a
        /// comma yield two entries. An empty segment, as in A,,B, or a name that is not in
        /// EIndicatorType makes Enum.Parse throw.
        /// </summary>
        public List<EIndicatorType> GetEIndicatorTypes()
        {
            List<EIndicatorType> list = new List<EIndicatorType>();

            if (indicators != null && indicators.Length > 0)
            {
                string[] types = indicators.Split(new string[] { "," }, StringSplitOptions.None);

                foreach (string ts in types)
                {
                    list.Add((EIndicatorType)Enum.Parse(typeof(EIndicatorType), ts));
                }
            }

            return list;
        }

        /// <summary>
        /// The hash check must follow base.CopyFrom, because it reads the Hash, Id, Ordinal and
        /// GroupType just loaded from the row.
        /// </summary>
        public override void CopyFrom(DataRow dataRow)
        {
            base.CopyFrom(dataRow);

            IsValid = Hash == GaldaZa.Crypt.Hash(Id.ToString() + Ordinal + GroupType.ToString());
        }
    }
}
