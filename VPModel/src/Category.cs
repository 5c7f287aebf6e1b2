namespace VPModel
{
    using System.Collections;

    public class Category : SystemEntity
    {
        private bool isAllowed;
        private string name;
        private long categoryTypeId;
        private int ordinal;
        private bool isvalid;
        private ulong hash;
        private CategoryType categoryType;

        private SortedList markets = new SortedList();

        public Category()
        {
        }

        public override Entity New()
        {
            return new Category();
        }

        public override string Name
        {
            get
            {
                return this.name;
            }

            set
            {
                this.name = value;
            }
        }

        public long CategoryTypeId
        {
            get
            {
                return this.categoryTypeId;
            }

            set
            {
                this.categoryTypeId = value;
            }
        }

        public int Ordinal
        {
            get
            {
                return this.ordinal;
            }

            set
            {
                this.ordinal = value;
            }
        }

        public bool IsValid
        {
            get
            {
                return this.isvalid;
            }

            set
            {
                this.isvalid = value;
            }
        }

        public ulong Hash
        {
            get
            {
                return this.hash;
            }

            set
            {
                this.hash = value;
            }
        }

        public bool IsLicensed { get; set; }

        public bool IsAllowed
        {
            get
            {
                return this.isAllowed;
            }

            set
            {
                this.isAllowed = value;
            }
        }

        public string Description
        {
            get
            {
                string description = string.Empty;

                // Even though the following could be simplified many times over (for e.g. using reflection),
                // it is much easier to follow at a glance and will therefore mean fewer errors.
                if (this.categoryType.IsStock)
                {
                    description = "sector";
                }
                else if (this.categoryType.IsForex)
                {
                    description = "group";
                }
                else if (this.categoryType.IsFuture)
                {
                    description = "market";
                }
                else
                {
                    description = "category";
                }

                return description;
            }
        }

        public SortedList Markets
        {
            get
            {
                return this.markets;
            }
        }

        public CategoryType CategoryType
        {
            get
            {
                return this.categoryType;
            }

            set
            {
                this.categoryType = value;
            }
        }

        public override Entity Parent
        {
            get
            {
                return this.categoryType;
            }
        }

        public override ICollection Children
        {
            get
            {
                return this.markets.Values;
            }
        }

        public Category Clone()
        {
            Category c = MemberwiseClone() as Category;
            c.markets = this.markets.Clone() as SortedList;
            return c;
        }

        public static void Copy(Category source, Category dest)
        {
            dest.id = source.id;
            dest.name = source.name;
            dest.categoryTypeId = source.categoryTypeId;
            dest.ordinal = source.ordinal;
            dest.isvalid = source.isvalid;
            dest.markets = source.markets;
            dest.categoryType = source.categoryType;
        }

        public override string ToString()
        {
            return this.Name;
        }

        public override bool IsChild(Entity entity)
        {
            if (entity == this)
            {
                return true;
            }
            
            return this.Parent.IsChild(entity);
        }

        /// <summary>
        /// Licence code of the category when it is a sector.
        /// </summary>
        public string SectorCode { get; set; }

        /// <summary>
        /// Licence code of the category when it is a group.
        /// </summary>
        public string GroupCode { get; set; }

        /// <summary>
        /// Licence code of the category otherwise.
        /// </summary>
        public string CategoryCode { get; set; }

        /// <summary>
        /// Set by the licence manager: the category is licensed by a commercial licence.
        /// </summary>
        public bool IsCommercialLicense { get; set; }

        public bool IsRegistered { get; set; }

        public bool IsNextGen { get; set; }

        public bool IsIntelliscanGroup { get; set; }

        /// <summary>
        /// Shown in the market tree.
        /// </summary>
        public bool Visible { get; set; } = true;
    }
}
