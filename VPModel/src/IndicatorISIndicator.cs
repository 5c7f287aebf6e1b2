/*
 * User-data entity linking an indicator id to an intelliscan indicator id; both are Guid.Empty
 * until set.
 */
using System;

namespace VPModel
{
    public class IndicatorISIndicator : UserDataEntity
    {
        private Guid indicatorId = Guid.Empty;
        private Guid intelliscanIndicatorId = Guid.Empty;

        public IndicatorISIndicator()
        { }

        public override Entity New()
        {
            return new IndicatorISIndicator();
        }

        public Guid IndicatorId
        {
            get { return indicatorId; }
            set { indicatorId = value; }
        }

        public Guid IntelliscanIndicatorId
        {
            get { return intelliscanIndicatorId; }
            set { intelliscanIndicatorId = value; }
        }

        /// <summary>
        /// Shallow copy that keeps the same Id.
        /// </summary>
        public new IndicatorISIndicator Clone()
        {
            return MemberwiseClone() as IndicatorISIndicator;
        }

        /// <summary>
        /// Copies the entity's id and both link ids into an existing instance, leaving its dirty
        /// flag as it was.
        /// </summary>
        public static void Copy(IndicatorISIndicator source, IndicatorISIndicator dest)
        {
            dest.id = source.id;
            dest.indicatorId = source.indicatorId;
            dest.intelliscanIndicatorId = source.intelliscanIndicatorId;
        }
    }
}
