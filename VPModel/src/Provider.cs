/*
 * Holds one data provider's settings (name, data folder, active flag, URL and a sorted list of its
 * markets) and recognizes a few particular providers by comparing Id with fixed values. A
 * preference order is derived from those checks. Clone and Copy each give the target its own
 * SortedList of markets, a shallow copy whose entries are still the same objects.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.IO;
using System.Globalization;

namespace VPModel
{
    public class Provider : SystemEntity
    {
        private string name = null;
        private string dataPath = null;
        private bool isActive;
        private string uRL;
        private SortedList providerMarkets = new SortedList();

        public Provider()
        {

        }

        public override Entity New()
        {
            return (new Provider());
        }

        public string Name
        {
            get { return name; }
            set
            {
                name = value;
            }
        }

        /// <summary>
        /// Any non-empty value is stored with exactly one trailing directory separator, so file
        /// names can be appended directly. On Windows "C:\data" becomes "C:\data\", and "C:\data\"
        /// is kept as is.
        /// </summary>
        public string DataPath
        {
            get { return dataPath; }
            set
            {
                if (value != string.Empty)
                {
                    if (Path.DirectorySeparatorChar != value[value.Length - 1])
                        dataPath = value + Path.DirectorySeparatorChar.ToString();
                    else
                        dataPath = value;
                }
                else
                    dataPath = string.Empty;
            }
        }

        public bool IsActive
        {
            get { return isActive; }
            set { isActive = value; }
        }

        public string URL
        {
            get { return uRL; }
            set { uRL = value; }
        }

        /// <summary>
        /// MemberwiseClone copies every field, HasData's included. Only the markets list is then
        /// replaced, so adding or removing markets on the clone leaves this provider's list
        /// unchanged.
        /// </summary>
        public Provider Clone()
        {
            Provider provider = this.MemberwiseClone() as Provider;
            provider.providerMarkets = providerMarkets.Clone() as SortedList;
            return provider;
        }

        /// <summary>
        /// Overwrites dest's fields with source's. HasData is not copied, so dest keeps its own
        /// loaded flag.
        /// </summary>
        public static void Copy(Provider source, Provider dest)
        {
            dest.id = source.id;
            dest.name = source.name;
            dest.dataPath = source.dataPath;
            dest.isActive = source.isActive;
            dest.uRL = source.uRL;
            dest.providerMarkets = source.providerMarkets.Clone() as SortedList;
        }

        /// <summary>
        /// Each of these identity checks renders Id as an upper-case, invariant-culture string and
        /// compares it with one fixed identifier, so the match does not depend on letter case or
        /// the current culture.
        /// </summary>
        public bool IsCRBProvider
        {
            get { return (Id.ToString().ToUpper(CultureInfo.InvariantCulture) == "383BD72E-4099-4D77-B195-C6F750BB5C87"); }
        }

        /// <summary>
        /// Unlike its siblings, this check compares Id with the number 10 directly rather than with
        /// a string.
        /// </summary>
        public bool IsBraleDexProvider
        {
            get { return (Id == 10); }
        }

        public bool IsGenesisProvider
        {
            get { return (Id.ToString().ToUpper(CultureInfo.InvariantCulture) == "67401B02-C599-43F9-9351-B24D21450460"); }
        }

        public bool IsCSIProvider
        {
            get { return (Id.ToString().ToUpper(CultureInfo.InvariantCulture) == "FD6F37D0-1585-4F19-9DB6-C13A45AF597A"); }
        }

        public bool IsMetaStockProvider
        {
            get { return (Id.ToString().ToUpper(CultureInfo.InvariantCulture) == "CC63809E-EFD7-DB11-9FF6-001111C3694B"); }
        }

        public bool IsPrivavikStockProvider
        {
            get { return (Id.ToString().ToUpper(CultureInfo.InvariantCulture) == "91F89BAB-F586-DC11-B821-00E009000005"); }
        }


        public string PreferedOrder
        {
            // Returns "0" when IsBraleDexProvider holds, else "1" when IsCRBProvider holds, else
            // "9"; the first check wins if both were true. As one-digit strings, their text order
            // matches numeric order.
            get { return IsBraleDexProvider ? "0" : (IsCRBProvider ? "1" : "9"); }
        }

        public bool IsPreferred
        {
            get { return (PreferedOrder == "0"); }
        }

        /// <summary>
        /// Returns the live list, so changes made through it change this provider's markets.
        /// </summary>
        public SortedList ProviderMarkets
        {
            get { return providerMarkets; }
        }

        /// <summary>
        /// The provider's data has been loaded.
        /// </summary>
        public bool HasData { get; set; }
    }
}
