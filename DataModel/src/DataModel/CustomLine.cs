/*
 * Stores one user-drawn chart line: its chart, two anchor points given as dates with distances and
 * Y values, and its region, kind, style and display options, all in one private struct. Each
 * property forwards to SetWithNotification, strings pass through EmptyIfNull, and the two dates
 * are kept nullable but exposed as DateTime, with null reported as DateTime.MinValue. DoReadXml
 * and DoWriteXml store the dates as int keys through ConvertKeyToDate and ConvertDateToKey, and
 * they reconcile the Kind element with an IsVerticalLine flag. Copy, backup and restore assign the
 * whole struct, which copies every field because it holds only value types and strings.
 */
using System;
using Shared;
using Utility.Helpers;
using System.Xml.Linq;

namespace DataModel
{
    [Serializable]
    public class CustomLine : Entity, ICustomLine
    {
        #region Fields
        // Entity properties that will be (de)serialized
        private struct MyData
        {
            public long ChartId;
            public double DataPointDistanceX1;
            /// <summary>
            /// The date is nullable in storage; the DataPointX1 property hides this.
            /// </summary>
            public DateTime? DataPointX1;
            public double DataPointDistanceX2;
            public DateTime? DataPointX2;
            public BarDuration Duration;
            public bool IsSelected;
            public CustomLineLinkType LinkType;
            public string Name;
            /// <summary>
            /// This field is saved to XML and reset by InitializeData, but no property here exposes
            /// it.
            /// </summary>
            public int NumberOfTradingPeriods;
            public bool ShowProfitCalc;
            public string Style;
            public double Y1;
            public double Y2;
            public int Region;
            public CustomLineKind Kind;
            /// <summary>
            /// These lower-case fields sit behind ProfitCalcLeft and ProfitCalcTop and are saved
            /// under those capitalized element names.
            /// </summary>
            public double profitCalcLeft;
            public double profitCalcTop;
            public bool ShowTargetShooter;
            public bool UseDefaultColor;
        }
        #endregion

        #region Instance data

        /// <summary>
        /// This is the snapshot of current used for rollback; it is null when no backup is pending.
        /// </summary>
        private MyData? backup;
        private MyData current;

        public long ChartId
        {
            get { return current.ChartId; }
            set
            {
                SetWithNotification(ref current.ChartId, value, "ChartId");
            }
        }

        public double DataPointDistanceX1
        {
            get { return current.DataPointDistanceX1; }
            set
            {
                SetWithNotification(ref current.DataPointDistanceX1, value, "DataPointDistanceX1");
            }
        }

        public DateTime DataPointX1
        {
            // A stored null reads as DateTime.MinValue, so callers cannot tell null from an
            // explicit MinValue.
            get { return current.DataPointX1 ?? DateTime.MinValue; }
            set
            {
                // The explicit type argument lets the non-nullable value be stored in the nullable
                // field, so after any set the field holds a value.
                SetWithNotification<DateTime?>(ref current.DataPointX1, value, "DataPointX1");
            }
        }

        public double DataPointDistanceX2
        {
            get { return current.DataPointDistanceX2; }
            set
            {
                SetWithNotification(ref current.DataPointDistanceX2, value, "DataPointDistanceX2");
            }
        }

        public DateTime DataPointX2
        {
            get { return current.DataPointX2 ?? DateTime.MinValue; }
            set
            {
                SetWithNotification<DateTime?>(ref current.DataPointX2, value, "DataPointX2");
            }
        }

        public BarDuration Duration
        {
            get { return current.Duration; }
            set
            {
                SetWithNotification(ref current.Duration, value, "Duration");
            }
        }

        public bool IsSelected
        {
            get { return current.IsSelected; }
            set
            {
                SetWithNotification(ref current.IsSelected, value, "IsSelected");
            }
        }

        public CustomLineKind Kind
        {
            get { return current.Kind; }
            set
            {
                SetWithNotification(ref current.Kind, value, "Kind");
            }
        }

        public CustomLineLinkType LinkType
        {
            get { return current.LinkType; }
            set
            {
                SetWithNotification(ref current.LinkType, value, "LinkType");
            }
        }

        public string Name
        {
            // Name passes through EmptyIfNull on both read and write, and Style does the same.
            get { return current.Name.EmptyIfNull(); }
            set
            {
                SetWithNotification(ref current.Name, value.EmptyIfNull(), "Name");
            }
        }

        public bool ShowProfitCalc
        {
            get { return current.ShowProfitCalc; }
            set
            {
                SetWithNotification(ref current.ShowProfitCalc, value, "ShowProfitCalc");
            }
        }

        public bool ShowTargetShooter
        {
            get { return current.ShowTargetShooter; }
            set
            {
                SetWithNotification(ref current.ShowTargetShooter, value, "ShowTargetShooter");
            }
        }

        public bool UseDefaultColor
        {
            get { return current.UseDefaultColor; }
            set
            {
                SetWithNotification(ref current.UseDefaultColor, value, "UseDefaultColor");
            }
        }

        public double ProfitCalcLeft
        {
            get { return current.profitCalcLeft; }
            set { SetWithNotification(ref current.profitCalcLeft, value, "ProfitCalcLeft"); }
        }

        public double ProfitCalcTop
        {
            get { return current.profitCalcTop; }
            set { SetWithNotification(ref current.profitCalcTop, value, "ProfitCalcTop"); }
        }

        public string Style
        {
            get { return current.Style.EmptyIfNull(); }
            set
            {
                SetWithNotification(ref current.Style, value.EmptyIfNull(), "Style");
            }
        }

        public double Y1
        {
            get { return current.Y1; }
            set
            {
                SetWithNotification(ref current.Y1, value, "Y1");
            }
        }

        public double Y2
        {
            get { return current.Y2; }
            set
            {
                SetWithNotification(ref current.Y2, value, "Y2");
            }
        }

        /// <summary>
        /// When the XML has no Region element, this defaults to 1 on load.
        /// </summary>
        public int Region
        {
            get { return current.Region; }
            set { SetWithNotification(ref current.Region, value, "Region"); }
        }


        #endregion

        #region Constructors
        public CustomLine()
        {
        }
        #endregion

        #region Persist

        /// <summary>
        /// Values go straight into current without notifications. Dates arrive as int keys, which
        /// are 0 when missing, and ConvertKeyToDate turns them back into dates. Region defaults to
        /// 1, the other numbers default to 0 and the booleans default to false.
        /// </summary>
        protected override void DoReadXml(XElement element)
        {
            base.DoReadXml(element);

            current.ChartId = XmlHelper.GetLongValue(element, "ChartId", 0);
            current.DataPointDistanceX1 = XmlHelper.GetDoubleValue(element, "DataPointDistanceX1", 0);
            current.DataPointX1 = ConvertKeyToDate(XmlHelper.GetIntValue(element, "DataPointX1", 0));
            current.DataPointDistanceX2 = XmlHelper.GetDoubleValue(element, "DataPointDistanceX2", 0);
            current.DataPointX2 = ConvertKeyToDate(XmlHelper.GetIntValue(element, "DataPointX2", 0));
            current.Duration = XmlHelper.GetEnumValue< BarDuration>(element, "Duration");
            current.IsSelected = XmlHelper.GetBoolValue(element, "IsSelected", false);
            current.LinkType = XmlHelper.GetEnumValue<CustomLineLinkType>(element, "LinkType");
            current.Name = XmlHelper.GetStringValue(element, "Name");
            current.NumberOfTradingPeriods = XmlHelper.GetIntValue(element, "NumberOfTradingPeriods", 0);
            current.ShowProfitCalc = XmlHelper.GetBoolValue(element, "ShowProfitCalc", false);
            current.Style = XmlHelper.GetStringValue(element, "Style");
            current.Y1 = XmlHelper.GetDoubleValue(element, "Y1", 0);
            current.Y2 = XmlHelper.GetDoubleValue(element, "Y2", 0);
            current.Region = XmlHelper.GetIntValue(element, "Region", 1);
            // IsVerticalLine is read only to decide the kind when the XML has no usable Kind
            // element.
            bool isVerticalLine = XmlHelper.GetBoolValue(element, "IsVerticalLine", false);
            string kind = XmlHelper.GetStringValue(element, "Kind");
            // When GetStringValue returns null for Kind, the kind comes from IsVerticalLine: true
            // gives Vertical, and false or missing gives Free. Otherwise the stored name is parsed
            // into CustomLineKind.
            if (kind == null)
                current.Kind = isVerticalLine ? CustomLineKind.Vertical : CustomLineKind.Free;
            else
                current.Kind = kind.ParseEnum<CustomLineKind>();
            
            current.profitCalcLeft = XmlHelper.GetDoubleValue(element, "ProfitCalcLeft", 0);
            current.profitCalcTop = XmlHelper.GetDoubleValue(element, "ProfitCalcTop", 0);
            current.ShowTargetShooter = XmlHelper.GetBoolValue(element, "ShowTargetShooter", false);
            current.UseDefaultColor = XmlHelper.GetBoolValue(element, "UseDefaultColor", false);
        }

        /// <summary>
        /// Writes the same element names that DoReadXml reads. Both dates must hold a value,
        /// because .Value throws InvalidOperationException on null; InitializeData sets them to
        /// MinValue and the property setters always store a value.
        /// </summary>
        protected override void DoWriteXml(System.Xml.XmlWriter writer)
        {
            base.DoWriteXml(writer);

            XmlHelper.WriteElementLong(writer, "ChartId", current.ChartId);
            XmlHelper.WriteElementDouble(writer, "DataPointDistanceX1", current.DataPointDistanceX1);
            XmlHelper.WriteElementInt(writer, "DataPointX1", ConvertDateToKey(current.DataPointX1.Value));
            XmlHelper.WriteElementDouble(writer, "DataPointDistanceX2", current.DataPointDistanceX2);
            XmlHelper.WriteElementInt(writer, "DataPointX2", ConvertDateToKey(current.DataPointX2.Value));
            writer.WriteElementString("Duration", current.Duration.ToString());
            XmlHelper.WriteElementBool(writer, "IsSelected", current.IsSelected);
            writer.WriteElementString("LinkType", current.LinkType.ToString());
            writer.WriteElementString("Name", current.Name);
            XmlHelper.WriteElementInt(writer, "NumberOfTradingPeriods", current.NumberOfTradingPeriods);
            XmlHelper.WriteElementBool(writer, "ShowProfitCalc", current.ShowProfitCalc);
            XmlHelper.WriteCDataElement(writer, "Style", current.Style);
            XmlHelper.WriteElementDouble(writer, "Y1", current.Y1);
            XmlHelper.WriteElementDouble(writer, "Y2", current.Y2);
            XmlHelper.WriteElementInt(writer, "Region", current.Region);
            // This is derived from Kind, so the fallback in DoReadXml rebuilds Vertical when Kind
            // is absent; every other kind writes false here.
            XmlHelper.WriteElementBool(writer, "IsVerticalLine", current.Kind == CustomLineKind.Vertical);
            writer.WriteElementString("Kind", current.Kind.ToString());
            XmlHelper.WriteElementDouble(writer, "ProfitCalcLeft", current.profitCalcLeft);
            XmlHelper.WriteElementDouble(writer, "ProfitCalcTop", current.profitCalcTop);
            XmlHelper.WriteElementBool(writer, "ShowTargetShooter", current.ShowTargetShooter);
            XmlHelper.WriteElementBool(writer, "UseDefaultColor", current.UseDefaultColor);

        }
        #endregion

        #region Entity overrides

        /// <summary>
        /// All MyData fields are value types or strings, so the struct assignment copies the whole
        /// line state. A source that is not a CustomLine changes only what the base copy handles.
        /// </summary>
        protected override void DoCopy(Entity source)
        {
            base.DoCopy(source);

            var line = source as CustomLine;
            if (line != null)
            {
                current = line.current;
            }
        }
        #endregion

        #region Init

        /// <summary>
        /// Starts with MinValue dates, zero coordinates and distances, NonPeriod duration, no link,
        /// the Free kind, empty name and style, and UseDefaultColor set to true.
        /// </summary>
        protected override void InitializeData()
        {
            base.InitializeData();
            current.ChartId = 0;
            current.DataPointDistanceX1 = 0;
            current.DataPointX1 = DateTime.MinValue;
            current.DataPointDistanceX2 = 0;
            current.DataPointX2 = DateTime.MinValue;
            current.Duration = BarDuration.NonPeriod;
            current.IsSelected = false;
            current.LinkType = CustomLineLinkType.None;
            current.Name = string.Empty;
            current.NumberOfTradingPeriods = 0;
            current.ShowProfitCalc = false;
            current.Style = string.Empty;
            current.Y1 = 0;
            current.Y2 = 0;
            current.Kind = CustomLineKind.Free;
            current.profitCalcLeft = 0;
            current.profitCalcTop = 0;
            current.UseDefaultColor = true;
        }
        #endregion

        #region Transaction support

        protected override void DoBackupInstanceData()
        {
            base.DoBackupInstanceData();

            // The struct copy makes backup independent of later edits to current.
            backup = current;
        }

        protected override void DoClearBackupData()
        {
            base.DoClearBackupData();

            // Drops the snapshot and keeps current, along with any edits made since the backup.
            backup = null;
        }

        protected override void DoRestoreInstanceData()
        {
            base.DoRestoreInstanceData();

            // Needs a prior DoBackupInstanceData, because backup.Value throws
            // InvalidOperationException when backup is null; the snapshot is used up by the
            // restore.
            current = backup.Value;
            backup = null;
        }
        #endregion

        #region Validation

        /// <summary>
        /// Adds no CustomLine-specific checks; only the base rules apply.
        /// </summary>
        protected override void Validate()
        {
            base.Validate();
        }
        #endregion
    }
}
