/*
 * Describes grid filters as a list of items, each holding a field, an operator and an operand, and
 * each able to test one value.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace DataModel
{
    public enum GridFilterOperator
    {
        //Text filters
        Equals,
        NotEquals,
        StartsWith,
        Contains,
        EndsWith,

        //Numeric and Date filters
        LessThan,
        LessThanOrEqualTo,
        GreaterThan,
        GreaterThanOrEqualTo,

        Top,
        Bottom,

        TopPercentile,
        BottomPercentile
    }

    public class GridFilterItem
    {
        public string FieldName { get; private set; }
        public GridFilterOperator Operator { get; private set; }
        public Object Operand { get; private set; }

        public GridFilterItem(string fieldName, GridFilterOperator @operator, Object operand)
        {
            this.FieldName = fieldName;
            this.Operator = @operator;
            this.Operand = operand;
        }

        /// <summary>
        /// Only the two equality operators and two text operators are evaluated. Every other
        /// operator, including the numeric, top and percentile ones, returns true and lets all
        /// values through.
        /// </summary>
        public bool IsMatch(object value)
        {
            switch (Operator)
            {
                case GridFilterOperator.Equals:
                    // Uses object.Equals, so boxed values of different types differ, e.g. int 5
                    // against long 5 is not equal.
                    return Equals(value, Operand);
                case GridFilterOperator.NotEquals:
                    return !Equals(value, Operand);
                case GridFilterOperator.Contains:
                    // Contains ignores case ordinally, while StartsWith below ignores case using
                    // the current UI culture.
                    return value.ToString().IndexOf(Operand.ToString(), StringComparison.OrdinalIgnoreCase) >= 0;
                case GridFilterOperator.StartsWith:
                    return value.ToString().StartsWith(Operand.ToString(), true, CultureInfo.CurrentUICulture);
            }
            return true;
        }
    }

    public class GridFilterData : List<GridFilterItem>
    {
    }
}
