namespace VPModel
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Design;
    using System.Runtime.Serialization;
    using System.Data.Linq.Mapping;

    using GaldaZa;
    using VPUtil = GaldaZa.Utility;

	/// <summary>
	/// Summary description for ViewBase.
	/// </summary>
	[Serializable, DataContract]
	public abstract class ViewBase : VPModel.UserDataEntity
	{
        #region Private members
		// UI Only
		protected DateTime dataFrom = DateTime.Today; // Earliest date of valid data
		protected DateTime dataTo = DateTime.Today; // Latest date of valid data
		protected EDisplayRange displayRange = EDisplayRange.Days14;
		protected const int minNumberOfDays = 3;

        protected Guid viewId;
        protected int days; // number of days for the graph to count
        protected Font font = new Font("", 9.9f);
        protected int fontColor = Color.Black.ToArgb();
        protected int backColor = Color.White.ToArgb();
        protected int zoom;
        int maxZoom = 10;
        readonly int minZoom;
        bool useNewestDateInDataTo;
        public ViewBase()
        {
            this.Id = Guid.NewGuid();
        }

        public ViewBase(ViewBase viewbase)
        {
            this.CopyToNew(viewbase);
        }

		#endregion
        #region Serialized Properties

        [DataMember]
        public Guid ViewId
        {
            get { return this.viewId; }
            set { this.viewId = value; }
        }

        [DataMember]
        public DateTime DataFrom
        {
            get { return this.dataFrom; }
            set
            {
                if(this.dataFrom == value)
                    return;
                this.dataFrom = value; 
            }
        }

        [DataMember]
        public DateTime DataTo
        {
            get { return this.dataTo; }
            set 
            {
                if(this.dataTo == value)
                    return;
                this.dataTo = value;
                UpdateUseNewestDate();
            }
        }

        void UpdateUseNewestDate()
        {
            this.UseNewestDateInDataTo =
                this.DataTo ==
                this.View?.Contract?.NewestData;
        }

        [IgnoreDataMember]
        public EDisplayRange DisplayRange
        {
            get { return this.displayRange; }
            set 
            {
                if (this.displayRange == value)
                    return;
                this.displayRange = value; 
                UpdateUseNewestDate();
            }
        }

        [DataMember]
        public int Days
        {
            get { return this.days; }
            set { this.days = value; }
        }

        [IgnoreDataMember]
        public int MinDays
        {
            get { return minNumberOfDays; }
        }

        [System.Data.Linq.Mapping.Column(Name="FontData"), IgnoreDataMember]
        public Font Font
        {
            get { return this.font; }
            set { this.font = value; }
        }

#pragma warning disable 1587

        /// <summary>
        /// Implements an XML serializable property.
        /// </summary>
        /// <remarks>
        /// TypeConverter-derived classes are not serialized to XML properly
        /// by the System.Xml serializer. Therefore, we serialize the type of
        /// the TypeConverter back and forth by returning a string in the get
        /// and set.
        /// </remarks>
        [DataMember]
        public string SerializedFont
        {
            get { return FontXmlConverter.ConvertToString(this.font); }
            set { this.font = FontXmlConverter.ConvertToFont(value); }
        }
#pragma warning restore 1587

        [IgnoreDataMember]
        public int FontColor
        {
            get { return this.fontColor; }
            set { this.fontColor = value; }
        }

        [IgnoreDataMember]
        public int BackColor
        {
            get { return this.backColor; }
            set { this.backColor = value; }
        }

        [DataMember]
		public virtual int Zoom
		{
            get { return zoom; }
		    set
		    {
                if (value < 0 || value > 10)
		        {
						throw new ArgumentException(
						VPModel.Properties.Resources.ViewBaseZoom,
                                        "zoom");
		        }

                zoom = value;
		    }
        }


        #endregion
        #region Calculated Properties
        [IgnoreDataMember]
        public bool UseNewestDateInDataTo
        {
            get { return this.useNewestDateInDataTo && this.DisplayRange == EDisplayRange.Custom; }
            set { this.useNewestDateInDataTo = value; }
        }


        #endregion
        #region Public Methods
		public static void Copy(ViewBase source, ViewBase dest)
		{
			dest.id					= source.id;
			dest.dataFrom			= source.dataFrom;
			dest.dataTo				= source.dataTo;
			dest.displayRange		= source.displayRange;
			dest.days				= source.days;
			dest.font				= source.font;
			dest.fontColor			= source.fontColor;
			dest.backColor			= source.backColor;
			dest.zoom				= source.zoom;
            dest.useNewestDateInDataTo = source.useNewestDateInDataTo;
		}

        #endregion
        #region Private Methods

        /// <summary>
        /// Copies all simple members of an instance, as well as the value (not reference) data members.
        /// </summary>
        /// <param name="source">The object to make a copy of.</param>
        private void CopyToNew(ViewBase source)
        {
            this.dataFrom = source.dataFrom;
            this.dataTo = source.dataTo;
            this.displayRange = source.displayRange;
            this.days = source.days;
            this.font = source.font;
            this.fontColor = source.fontColor;
            this.backColor = source.backColor;
            this.zoom = source.zoom;
            this.useNewestDateInDataTo = source.useNewestDateInDataTo;
        }
        #endregion

		#region Zoom Commands
		public int MaxDays
		{
			get { return (this.view.DataEnd - this.view.DataBegin).Days; }
		}

        public virtual bool ZoomOut()
        {
            if (this.IsZoomedOutMax())
                return false;

            this.Zoom++;
            this.view.IsDirty = true;
            return true;
        }

	    public virtual bool ZoomIn()
	    {
	        if (this.IsZoomedInMax())
	            return false;

	        this.Zoom--;
	        this.view.IsDirty = true;
	        return true;
	    }

	    public int MaxZoom
	    {
	        get { return maxZoom; }
	        set { maxZoom = value; }
	    }

	    public virtual bool IsZoomedOutMax()
	    {
	        return this.view.CurrentViewType != EViewType.LowsAndHighs
	            ? this.zoom >= 8
	            : this.zoom >= this.MaxZoom;
	    }

	    public int MinZoom => this.minZoom;

	    public virtual bool IsZoomedInMax()
	    {
            return this.zoom <= this.MinZoom;
	    }

	    public virtual bool IsZoomed()
        {
            return this.zoom != 5;
        }

        #endregion
		#region Paging Commands
		/// <summary>
		/// Works much like the NextPage command, but goes backwards on the time spectrum.
		/// </summary>
		public virtual void PrevPage()
		{
            int	existingDays	= this.view.ViewableData.IndexOfKey(this.dataTo) - this.view.ViewableData.IndexOfKey(this.dataFrom);

			// validate date range
            DateTime tmp					= this.view.AdvanceDate(this.dataFrom, -1 * existingDays);
            if (tmp < this.view.DataBegin)
			{
                tmp = this.view.DataBegin;
			}

			this.dataFrom = tmp;
			
            tmp = this.view.AdvanceDate(tmp, existingDays);
            if (tmp > this.view.DataEnd)
            {
                tmp = this.view.DataEnd;
            }

            this.dataTo		= tmp;
			
			if (this.displayRange == EDisplayRange.Custom)
			{
                this.view.IsDirty = true;
			}
		}

		/// <summary>
		/// This command is designed to work like paging in Microsoft&reg; Access.
		/// For example, if we have 14 days worth of data as it relates to number of
		/// weeks and the DataTo property of the object points to a value more recent
		/// than seven days from now then we should only decrement the DataFrom by
		/// seven days instead of 14 and set the DataTo 7 days from now.
		/// </summary>
		public virtual void NextPage()
		{
            int	existingDays	= this.view.ViewableData.IndexOfKey(this.dataTo) - this.view.ViewableData.IndexOfKey(this.dataFrom);

			// validate date range
            DateTime tmp	= this.view.AdvanceDate(this.dataTo, existingDays);
            if (tmp > this.view.DataEnd)
			{
                tmp = this.view.DataEnd;
			}

			this.dataTo = tmp;

            tmp = this.view.AdvanceDate(tmp, -1 * existingDays);
            if (tmp < this.view.DataBegin)
            {
                tmp = this.view.DataBegin;
            }

            this.dataFrom = tmp;
			
			if(this.displayRange == EDisplayRange.Custom)
			{
                this.view.IsDirty = true;
			}
		}

		private void AdjustDates(ref DateTime dateFrom, ref DateTime dateTo)
		{
			if (view == null)
				return;

			DateTime newMin = dateFrom;
			DateTime newMax = dateTo;
			int increment = -1;//decrements

			if ((this.view.DataBegin == dateFrom) && (this.view.DataEnd != dateTo))
			{
				increment = 1;//increments
				newMin = dateTo;
				newMax = dateFrom;
			}

			switch ( this.displayRange )
			{
				case EDisplayRange.Days14:
					newMin = newMax.AddDays(increment * 14);
					break;
				case EDisplayRange.Months1:
					newMin = newMax.AddMonths(increment * 1);
					break;
				case EDisplayRange.Months2:
					newMin = newMax.AddMonths(increment * 2);
					break;
				case EDisplayRange.Months3:
					newMin = newMax.AddMonths(increment * 3);
					break;
				case EDisplayRange.Months6:
					newMin = newMax.AddMonths(increment * 6);
					break;
				case EDisplayRange.Months9:
					newMin = newMax.AddMonths(increment * 9);
					break;
				case EDisplayRange.Months12:
					newMin = newMax.AddMonths(increment * 12);
					break;
				case EDisplayRange.Months24:
					newMin = newMax.AddMonths(increment * 24);
					break;
				case EDisplayRange.Months36:
					newMin = newMax.AddMonths(increment * 36);
					break;
				case EDisplayRange.Months48:
					newMin = newMax.AddMonths(increment * 48);
					break;
				case EDisplayRange.Months60:
					newMin = newMax.AddMonths(increment * 60);
					break;
            }

			dateFrom = (-1 == increment) ? newMin : newMax;
			dateTo = (-1 == increment) ? newMax : newMin;
		}


		private void SetDefaults()
		{
			if( this.dataFrom == DateTime.MinValue )
			{
				this.dataFrom	= this.view.DataBegin;
			}

			if( this.dataTo == DateTime.MinValue )
			{
				if( this.view.Contract != null )
				{
					if( this.view.Contract.NewestData != DateTime.MinValue)
					{
						this.dataTo	= this.view.Contract.NewestData;
					}
					else
					{
						this.dataTo	= this.view.DataEnd;
					}
				}
				else
				{
					this.dataTo	= this.view.DataEnd;
				}
			}
		}

		/// <summary>
		/// Adjusts the DataRange of the graph to load all the data between the DataFrom and DataTo 
		/// properties.
		/// </summary>
        public virtual void ApplyDisplayRange()
		{
			// Validate the range of dates

			// This method is called immediately after the chart
			// data gets created.  This function will grab the newest date from Contract
			// so the chart will show the newest possible (user defined by their RT profile)
			// data in the chart.
			this.SetDefaults();
			
			if( this.displayRange != EDisplayRange.Days)
			{
				this.days = VPUtil.CountPeriods(this.dataFrom, this.dataTo);
			}

			DateTime dataFrom = this.dataFrom;
			DateTime dataTo = this.dataTo;

            if (this.UseNewestDateInDataTo)
            {
                if (this.view?.Contract != null)
                {
                    if ((this.view.Contract.NewestData - dataTo).TotalDays > 7)
                        this.UseNewestDateInDataTo = false;
                }
            }
            if (this.view != null)
			{
				if( this.view.Contract != null && DateTime.MinValue != this.view.Contract.NewestData )
				{
                    // if the dataTo is empty, use the most recent datapoint in the chart
                    if (DateTime.MinValue == this.dataTo || this.UseNewestDateInDataTo)
					{
						dataTo = this.view.Contract.NewestData;
					}
                    else if (this.DisplayRange != EDisplayRange.Custom)
					{
                        if (this.dataTo > this.view.Contract.NewestData || this.dataTo < this.view.DataBegin)
						{
							dataTo = this.view.Contract.NewestData;
						}
					}
				}
				
				if( dataTo > DateTime.MinValue)
				{
                    if (this.view.ViewableData.Count > 0)
					{
						if (this.displayRange == EDisplayRange.Days)
						{
                            if (this.view.ViewableData.IndexOfKey(dataTo) < 0)
							{
                                dataTo = this.view.NearestNextDate(dataTo);
							}

							int	index 	= this.view.ViewableData.IndexOfKey(dataTo) - this.days + 1;	// index represents fromIndex, but we subtract days days because we
																						// want to inclue the dataTo data point as well.

							if (index < 0)
							{
                                dataFrom	= this.view.DataBegin;
							}
							else
							{
                                dataFrom = this.view.ViewableData.Keys[(int)index];
							}
						}
						else if (this.displayRange != EDisplayRange.Custom || this.UseNewestDateInDataTo)
						{
							this.AdjustDates(ref dataFrom, ref dataTo);
						}

                        if (this.view.ViewableData.IndexOfKey(dataTo) < 0)
						{
							dataTo	= this.view.NearestNextDate(dataTo);

							if (DateTime.MinValue == dataTo)
							{
								dataTo = this.view.NearestPreviousDate(dataTo);
							}
						}

						if (0 > this.view.ViewableData.IndexOfKey(dataFrom))
						{
							dataFrom	= this.view.NearestPreviousDate(dataFrom);
						}

						this.dataFrom	= dataFrom;
						this.dataTo		= dataTo;

                        if (this.view.ViewableData.Count > 0 && this.displayRange != EDisplayRange.Days)
						{
                            int	fromIndex 	= this.view.ViewableData.IndexOfKey(this.dataFrom);
                            int toIndex		= this.view.ViewableData.IndexOfKey(this.dataTo);
							this.days		= toIndex - fromIndex + 1;
						}
					}
				}
			}
			
			this.SetDefaults();
		}

		/// <summary>
		/// Applys the iew that was saved out from the Chart GUI.
		/// </summary>
		/// <param name="viewParam"></param>
        public virtual void Apply(View viewParam)
		{
			// our caller supplied us with a modified version of ourself, now figure out what has changed
			// and react other mapped gui components accoridingly.

			// Save current properies in case of error.  This way, we don't update properties with
			// some data values and then have invalid leftover params.
			DateTime	originalDataFrom		= this.dataFrom;
			DateTime	originalDataTo			= this.dataTo;
			EDisplayRange	originalDisplayRange	= this.displayRange;
			int			originalDays			= this.days;
			
			try
			{
				DateTime	viewDataFrom		= viewParam.DataFrom;
				DateTime	viewDataTo			= viewParam.DataTo;
				int			viewDays			= Math.Min(viewParam.Days, this.MaxDays);
			
				if (viewParam.DisplayRange == EDisplayRange.Custom)
				{
					// Validate dates.
					// if data from is outside bounds...
                    TimeSpan whole = viewDataTo - viewDataFrom;
                    if ( viewDataFrom < viewParam.DataBegin)
					{
                        viewDataFrom = viewParam.DataBegin;
                        viewDataTo = viewDataFrom + whole;
					}

					// if data to is outside bounds
                    if (viewDataTo > viewParam.DataEnd)
					{
                        viewDataTo = viewParam.DataEnd;
                        viewDataFrom = viewDataTo - whole;
					}
				}
				else
				{
					// Validate the days.
                    if (viewDataFrom < this.view.DataBegin)
					{
                        viewDataFrom = this.view.DataBegin;
					}

                    if (viewDataFrom > this.view.DataEnd)
					{
                        viewDataFrom = this.view.DataEnd;
					}

                    if (viewDataTo < this.view.DataBegin)
					{
                        viewDataTo = this.view.DataBegin;
					}

                    if (viewDataTo > this.view.DataEnd)
					{
                        viewDataTo = this.view.DataEnd;
					}

                    if (viewDataFrom > viewDataTo)
					{
                        viewDataFrom = viewDataTo;
					}
				}

                this.dataFrom = viewDataFrom;
                this.dataTo = viewDataTo;


				this.displayRange		= viewParam.DisplayRange;
				this.days				= viewDays;

				// Update the dates the user has picked.
				ApplyDisplayRange();
			}
			catch (Exception)
			{
				// We have errored... most likely from bad dates.
				// Reset class properties.
                this.dataFrom = originalDataFrom;
                this.dataTo = originalDataTo;
                this.displayRange = originalDisplayRange;
                this.days = originalDays;
			}

            // Always do these cuz we don't need to error check them
			this.font			= (viewParam.Font.Clone() as Font);
			this.fontColor		= viewParam.FontColor;
			this.backColor		= viewParam.BackColor;
			this.zoom			= viewParam.Zoom;

            this.view.IsDirty = true;
		}
        #endregion

        #region Members

        View view;
        public View View
        {
            get { return this.view; }
            set { this.view = value; }
        } 
        #endregion

        #region FontXmlConverter class
        // Copied from System.Windows.Forms.XmlSerializerHelper:  renamed the static object
        // to another name to prevent conflicts with System.Windows.Forms.XmlSerializerHelper.
            
        private static class FontXmlConverter
        {
            public static string ConvertToString( Font font )
            {
                try
                {
                    if ( font != null )
                    {
                        return TypeDescriptor.GetConverter( typeof( Font ) ).ConvertToString( font );
                    }
                }
                catch
                {
                }

                return null;
            }

            public static Font ConvertToFont( string fontString )
            {
                try
                {
                    return (Font)TypeDescriptor.GetConverter( typeof( Font ) ).ConvertFromString(fontString);
                }
                catch
                {
                }

                return null;
            }
        }
        #endregion

    }
}
