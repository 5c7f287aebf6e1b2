/*
 * Rollover parameter holding a count of days that starts at zero and can never go negative.
 */
using System;

namespace DataModel
{
    public class RolloverParamsDaysBeforeExpration : IRolloverParam
    {
        private int _days = 0;

        public int Days
        {
            get { return _days; }
            set
            {
                // Zero is allowed; -1 throws and leaves the previous value in place.
                if(value < 0)
                    throw new Exception("Value should be zero or greater");
                _days = value;
            }
        }

        public void CopyFrom(IRolloverParam copy)
        {
            // The cast throws if copy is another IRolloverParam type.
            Days = ((RolloverParamsDaysBeforeExpration)copy).Days;
        }
    }
}
