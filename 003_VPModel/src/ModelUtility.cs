namespace VPModel
{
    /// <summary>
    /// Model helpers of the chart tab (IndicatorChartTab.12).
    /// </summary>
    public static class ModelUtility
    {
        public static bool IsNull(object entity)
        {
            return null == entity;
        }
    }
}
