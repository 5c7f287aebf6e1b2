/*
 * Rollover parameter holding a day of the month, checked against 1 to 31 on every set.
 */
using System;

namespace DataModel
{
    public class RolloverParamsDayOfPreviousMonth : IRolloverParam
    {
        private int day;

        public int Day
        {
            get { return day; }
            set
            {
                // Only the range is checked, so 31 is accepted even for months with fewer days.
                if(value < 1 || value > 31)
                    throw new Exception("Value should be in the range from 1 up to 31");
                day = value;
            }
        }

        public void CopyFrom(IRolloverParam copy)
        {
            // The cast throws for any other IRolloverParam type, and the setter checks the range
            // again.
            Day = ((RolloverParamsDayOfPreviousMonth)copy).Day;
        }
    }
}
