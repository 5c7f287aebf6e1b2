namespace VPModel
{
    /// <summary>
    /// Model helpers of the chart tab (IndicatorChartTab.SeriesSelection) and the Intelliscan.
    /// </summary>
    public static class ModelUtility
    {
        public static bool IsNull(object entity)
        {
            return null == entity;
        }

        /// <summary>
        /// Whether the indicator is one of a bar's predictions (the Intelliscan's predicted columns are empty without data).
        /// </summary>
        public static bool IsPredictedIndicator(EIndicatorType indicatorType)
        {
            string name = indicatorType.ToString();
            return ContractData.IsCDProp(name) && ContractData.IsPropPrediction(ContractData.StringToProp(name));
        }
    }
}
