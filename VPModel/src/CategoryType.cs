/*
 * Holds one category type: its name, ordinal, ECategoryType value and a SortedList of categories,
 * plus flags such as IsRegistered, IsLicensed, IsAvailable and Visible. The Type value drives the
 * IsForex, IsFuture and IsStock checks. The categories list is what Children hands to the Entity
 * base. Clone gives a copy with its own SortedList, while Copy writes a few fields onto an
 * existing instance and makes it share the source's list.
 */
using System;
using System.Collections.Generic;
using System.Collections;

namespace VPModel
{
    public class CategoryType : SystemEntity
    {
        private string name;
        private int ordinal;
        private bool isRegistered;
        private ECategoryType type;
        /// <summary>
        /// Keyed list of the type's categories. IsAnyCategoryRegistered casts every value to
        /// Category, so a value of another type throws there.
        /// </summary>
        private SortedList categories = new SortedList();


        public CategoryType()
        {

        }

		public override  Entity New()
        {
            return (new CategoryType());
        }

		public override string Name
		{
			get {return name;}
			set {name = value;}
		}

        public int Ordinal
        {
            get { return ordinal; }
            set { ordinal = value; }
        }

        public bool IsRegistered
        {
            get { return isRegistered; }
            set { isRegistered = value; }
        }

		public SortedList Categories
		{
			get {return categories;}
			set {categories = value;}
		}

        public ECategoryType Type
        {
            get{return type;}
            set{type = value;}
        }

        public bool IsForex
        {
            get
            {
                return type == ECategoryType.Forex;
            }
        }

        public bool IsFuture
        {
            get
            {
                return type == ECategoryType.Future;
            }
        }

        /// <summary>
        /// True for seven stock-like types, ETF and the country stock and fund variants included.
        /// Every other type, Forex and Future among them, gives false.
        /// </summary>
        public bool IsStock
        {
            get
            {
                switch (type)
                {
                    case ECategoryType.ETF:
                    case ECategoryType.Stock:
                    case ECategoryType.AustraliaStock:
                    case ECategoryType.CanadaStock:
                    case ECategoryType.CanadaFund:
                    case ECategoryType.IndiaStock:
                    case ECategoryType.UKStock:
                        return true;
                }

                return false;
            }
        }

        public override ICollection Children
        {
            get { return Categories; }
        }

        /// <summary>
        /// Only reference equality with this instance counts; entities held in Categories are not
        /// matched here.
        /// </summary>
        public override bool IsChild(Entity entity)
        {
            if (entity == this)
                return true;
            return false;
        }

        /// <summary>
        /// Checks IsLicensed on each Category value and returns at the first true one. An empty
        /// list gives false.
        /// </summary>
        public bool IsAnyCategoryRegistered()
        {
            foreach (Category category in categories.Values)
            {
                if (category.IsLicensed)
                    return true;
            }
            return false;
        }

        #region Clone & Copy
        public CategoryType Clone()
        {
            // MemberwiseClone shares every reference, so the list is cloned next. SortedList.Clone
            // is shallow, so both copies still point at the same Category objects.
            CategoryType categoryType = this.MemberwiseClone() as CategoryType;
            categoryType.categories = categories.Clone() as SortedList;
            return categoryType;
        }

        public static void Copy(CategoryType source, CategoryType dest)
        {
            // Copies id, name, ordinal and type only, so the flag properties on dest keep their
            // values. Dest takes the source's SortedList itself, so a later change to either list
            // shows in both.
            dest.id = source.id;
            dest.name = source.name;
            dest.ordinal = source.ordinal;
            dest.type = source.type;
            dest.categories = source.categories;
        }
        #endregion

        /// <summary>
        /// Set by the licence manager: the type is licensed and the licence has not expired.
        /// </summary>
        public bool IsLicensed { get; set; }

        /// <summary>
        /// Set when the cache starts: the type's feature is allowed.
        /// </summary>
        public bool IsAvailable { get; set; }

        /// <summary>
        /// Shown in the market tree.
        /// </summary>
        public bool Visible { get; set; } = true;

        /// <summary>
        /// Open to every user: its markets open without registration.
        /// </summary>
        public bool IsPublic { get; set; }

        /// <summary>
        /// Shared with every user: its markets open without registration.
        /// </summary>
        public bool IsShared { get; set; }
    }
}
