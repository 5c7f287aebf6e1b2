/*
 * Adds an Indicator's copy constructor, its item and parameter lists, flag checks, equality, and
 * text with parameters filled in. Items and parameters live in lists inside the current struct;
 * the Set methods adopt a caller's list and Add appends, and both first stamp each element's
 * IndicatorId with this indicator's ID. Equality and hashing depend only on ID and CopyId.
 * TranslatedFormula and NodeDescription both go through ReplaceParameters, which rewrites "@Name"
 * tokens in text using the parameter list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Shared;
using Utility.Helpers;

namespace DataModel
{
    partial class Indicator
    {
        #region Constructor

        public Indicator() { }

        /// <summary>
        /// Copies scalar fields after base(indicator), and fills the item and parameter lists with
        /// new instances made by their copy constructors rather than sharing the source's objects.
        /// </summary>
        public Indicator(Indicator indicator) : base(indicator) 
        {
            current.GroupType = indicator.GroupType;
            current.Region = indicator.Region;
            current.Axis = indicator.Axis;
            current.Name = indicator.Name;
            current.Abbreviation = indicator.Abbreviation;
            current.Description = indicator.Description;
            current.Formula = indicator.Formula;
            current.Duration = indicator.Duration;
            current.GroupOrdinal = indicator.GroupOrdinal;
            current.Flags = indicator.Flags;
            current.LookbackPeriods = indicator.LookbackPeriods;
            current.LicenseCode = indicator.LicenseCode;
            current.Signature = indicator.Signature;
            // AddRange appends, so current.IndicatorItems must already exist when this constructor
            // body runs.
            current.IndicatorItems.AddRange(indicator.GetIndicatorItems().Select(item => new IndicatorItem(item)));
            current.IndicatorParameters.AddRange(indicator.GetIndicatorParameters().Select(param => new IndicatorParameter(param)));
            current.Label = indicator.Label;
            current.CopyId = indicator.CopyId;
            current.MinScaleLimit = indicator.MinScaleLimit;
            current.MaxScaleLimit = indicator.MaxScaleLimit;
        }

        #endregion

        #region ToString

        public override string ToString() 
        {
            // Shows the runtime type name followed by the abbreviation, e.g. "DataModel.Indicator
            // (RSI)".
            return StringHelper.FormatWith("{0} ({1})", GetType(), Abbreviation);
        }
        #endregion

        #region IndicatorItems

        /// <summary>
        /// Returns the live list, so callers that change it bypass the notifications and ID
        /// stamping of the methods below.
        /// </summary>
        public List<IndicatorItem> GetIndicatorItems()
        {
            return current.IndicatorItems;
        }

        /// <summary>
        /// Returns false for null or for the list already in use; otherwise adopts the given list
        /// by reference, not by copying it.
        /// </summary>
        public bool SetIndicatorItems(List<IndicatorItem> items)
        {
            if (items != null && current.IndicatorItems != items)
            {
                NotifyPropertyChanging("IndicatorItems");
                foreach (IndicatorItem item in items)
                {
                    // Items whose IndicatorId already matches are left alone; changed ones get
                    // AcceptChanges when they report IsChanged, so the new id is not left flagged
                    // as a pending change.
                    if (item.IndicatorId != ID)
                    {
                        item.IndicatorId = ID;
                        if (item.IsChanged) item.AcceptChanges();
                    }
                }
                current.IndicatorItems = items;
                NotifyPropertyChanged("IndicatorItems");
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns false for null or an item already present per List.Contains; an added item is
        /// stamped with ID the same way SetIndicatorItems does.
        /// </summary>
        public bool AddIndicatorItem(IndicatorItem item)
        {
            if (item == null || HasIndicatorItem(item))
            {
                return false;
            }
            if (item.IndicatorId != ID)
            {
                item.IndicatorId = ID;
                if (item.IsChanged) item.AcceptChanges();
            }
            // Appends without NotifyPropertyChanging or NotifyPropertyChanged, unlike
            // SetIndicatorItems and RemoveIndicatorItem.
            current.IndicatorItems.Add(item);
            return true;
        }

        /// <summary>
        /// Notifies and removes only when the item is present; List.Remove takes out only the first
        /// match.
        /// </summary>
        public bool RemoveIndicatorItem(IndicatorItem item)
        {
            if (item != null && HasIndicatorItem(item))
            {
                NotifyPropertyChanging("IndicatorItems");
                current.IndicatorItems.Remove(item);
                NotifyPropertyChanged("IndicatorItems");
                return true;
            }
            return false;
        }

        public bool HasIndicatorItem(IndicatorItem item)
        {
            return current.IndicatorItems.Contains(item);
        }

        /// <summary>
        /// An already empty list returns false and raises no notification.
        /// </summary>
        public bool ClearIndicatorItems()
        {
            if (current.IndicatorItems.Count > 0)
            {
                NotifyPropertyChanging("IndicatorItems");
                current.IndicatorItems.Clear();
                NotifyPropertyChanged("IndicatorItems");
                return true;
            }
            return false;
        }
        #endregion

        #region Flags

        public bool IsPredictive
        {
            // Each flag property tests one bit value of Flags: 1 here, 32, 64 and 128 below; Flags
            // is cast to uint before the test.
            get { return Shared.Flags.GetFlag((uint)Flags, 1u); }
        }

        public bool IsCompoundIndicator
        {
            get { return Shared.Flags.GetFlag((uint)Flags, 32u); }
        }

        public bool RequiresVolume
        {
            get { return Shared.Flags.GetFlag((uint)Flags, 64u); }
        }

        public bool RequiresOpenInterest
        {
            get { return Shared.Flags.GetFlag((uint)Flags, 128u); }
        }
        #endregion

        #region IndicatorParameters

        public List<IndicatorParameter> GetIndicatorParameters()
        {
            return current.IndicatorParameters;
        }

        /// <summary>
        /// Same rules as SetIndicatorItems: null or the same list returns false, others are stamped
        /// with ID and adopted by reference.
        /// </summary>
        public bool SetIndicatorParameters(List<IndicatorParameter> parameters)
        {
            if (parameters != null && current.IndicatorParameters != parameters)
            {
                NotifyPropertyChanging("IndicatorParameters");
                foreach (IndicatorParameter param in parameters)
                {
                    if (!param.IndicatorId.Equals(ID))
                    {
                        param.IndicatorId = ID;
						if (param.IsChanged) param.AcceptChanges();
                    }
                }
                current.IndicatorParameters = parameters;
                NotifyPropertyChanged("IndicatorParameters");
                return true;
            }
            return false;
        }

        /// <summary>
        /// Rejects null and duplicates, stamps IndicatorId, and appends without raising
        /// notifications.
        /// </summary>
        public bool AddIndicatorParameter(IndicatorParameter param)
        {
            if (param == null || current.IndicatorParameters.Contains(param))
            {
                return false;
            }
            if (!param.IndicatorId.Equals(ID))
            {
                param.IndicatorId = ID;
				if (param.IsChanged) param.AcceptChanges();
            }
            current.IndicatorParameters.Add(param);
            return true;
        }

        /// <summary>
        /// Unlike RemoveIndicatorItem, this raises no change notification.
        /// </summary>
        public bool RemoveIndicatorParameter(IndicatorParameter param)
        {
            if (param != null && HasIndicatorParameter(param))
            {
                current.IndicatorParameters.Remove(param);
                return true;
            }
            return false;
        }

        public bool HasIndicatorParameter(IndicatorParameter param)
        {
            return current.IndicatorParameters.Contains(param);
        }

        /// <summary>
        /// Clears without notifying; returns false when the list was already empty.
        /// </summary>
        public bool ClearIndicatorParameters()
        {
            if (current.IndicatorParameters.Count > 0)
            {
                current.IndicatorParameters.Clear();
                return true;
            }
            return false;
        }

        #endregion

        /// <summary>
        /// Returns RAW and INTERMEDIATE only for the three abbreviations below, compared
        /// case-sensitively; every other indicator gets null, which callers must handle.
        /// </summary>
        public List<Shared.BarDuration> GetValidDurations()
        {
            var name = Abbreviation;
            if (name.Equals("COT")
                || name.Equals("WilCo")
                || name.Equals("WilCOTIndex")
                )
            {
                return new List<Shared.BarDuration> { Shared.BarDuration.RAW, Shared.BarDuration.INTERMEDIATE };
            }
            return null;
        }

        public static string GetGroupDescription(IndicatorGroupType groupType)
        {
            // Delegates to Functions.GetDescription for the given IndicatorGroupType value.
            return Functions.GetDescription(groupType);
        }

        public string TranslatedFormula
        {
            get
            {
                // Reads current.Formula directly, so the getter's null-to-empty step is not
                // applied here.
                return ReplaceParameters(current.Formula);
            }
        }

        public string NodeDescription
        {
            get
            {
                return ReplaceParameters(current.Description);
            }
        }

        /// <summary>
        /// Two indicators are equal when both ID and CopyId match; CopyId is compared with string
        /// ==, so two null CopyIds count as equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            var project = obj as Indicator;
            if (project == null)
            {
                return false;
            }

            return project.ID == ID && project.CopyId == CopyId;
        }

        /// <summary>
        /// Hashes the same two fields Equals uses, so equal indicators share a hash; a null CopyId
        /// is skipped, giving 13*7 + ID hash = 91 + ID hash.
        /// </summary>
        public override int GetHashCode()
        {
            var result = 13;
            result = (result * 7) + ID.GetHashCode();
            if (CopyId != null)
            {
                result = (result * 7) + CopyId.GetHashCode();
            }
            return result;
        }

        private string ReplaceParameters(string source)
        {
            // With no parameters the text comes back as given, including null.
            if (current.IndicatorParameters.Count == 0)
            {
                return source;
            }

            var result = source;
            foreach (var param in current.IndicatorParameters)
            {
                // Each token must be followed by a space, comma or closing parenthesis, so "@P"
                // never matches inside "@Period"; with Period=14, "SMA(@Period)" becomes
                // "SMA(14)", but a token at the very end of the text is left as is.
                var match = String.Format("@{0} ", param.Name);
                var replace = String.Format("{0} ", param.ParameterValue);
                result = result.Replace(match, replace);
                match = String.Format("@{0},", param.Name);
                replace = String.Format("{0},", param.ParameterValue);
                result = result.Replace(match, replace);
                match = String.Format("@{0})", param.Name);
                replace = String.Format("{0})", param.ParameterValue);
                result = result.Replace(match, replace);
            }
            return result;
        }
    }
}
