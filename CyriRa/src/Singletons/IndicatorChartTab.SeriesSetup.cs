namespace Singletons
{
    internal sealed partial class IndicatorChartTab : CyriRa.TabView
    {
        private void ConfigureIndicatorSeries()
        {
            InstanceHolder0526.Invoke(IndicatorLookupHolder.Invoke(SingletonHolder0153.Invoke(SingletonHolder0904.Invoke(View)), VPModel.EIndicatorType.PHigh), false);
            InstanceHolder0526.Invoke(IndicatorLookupHolder.Invoke(SingletonHolder0153.Invoke(SingletonHolder0904.Invoke(View)), VPModel.EIndicatorType.PLow), false);
            InstanceHolder0526.Invoke(IndicatorLookupHolder.Invoke(SingletonHolder0153.Invoke(SingletonHolder0904.Invoke(View)), VPModel.EIndicatorType.PHighShort), false);
            InstanceHolder0526.Invoke(IndicatorLookupHolder.Invoke(SingletonHolder0153.Invoke(SingletonHolder0904.Invoke(View)), VPModel.EIndicatorType.PLowShort), false);
            InstanceHolder0526.Invoke(IndicatorLookupHolder.Invoke(SingletonHolder0153.Invoke(SingletonHolder0904.Invoke(View)), VPModel.EIndicatorType.PHighMiddle), false);
            InstanceHolder0526.Invoke(IndicatorLookupHolder.Invoke(SingletonHolder0153.Invoke(SingletonHolder0904.Invoke(View)), VPModel.EIndicatorType.PLowMiddle), false);
            InstanceHolder0526.Invoke(IndicatorLookupHolder.Invoke(SingletonHolder0153.Invoke(SingletonHolder0904.Invoke(View)), VPModel.EIndicatorType.PHighLong), false);
            InstanceHolder0526.Invoke(IndicatorLookupHolder.Invoke(SingletonHolder0153.Invoke(SingletonHolder0904.Invoke(View)), VPModel.EIndicatorType.PLowLong), false);
            InstanceHolder0526.Invoke(IndicatorLookupHolder.Invoke(SingletonHolder0153.Invoke(SingletonHolder0904.Invoke(View)), VPModel.EIndicatorType.PChannelUpper), false);
            InstanceHolder0526.Invoke(IndicatorLookupHolder.Invoke(SingletonHolder0153.Invoke(SingletonHolder0904.Invoke(View)), VPModel.EIndicatorType.PChannelMiddle), false);
            InstanceHolder0526.Invoke(IndicatorLookupHolder.Invoke(SingletonHolder0153.Invoke(SingletonHolder0904.Invoke(View)), VPModel.EIndicatorType.PChannelLower), false);
        }

        private string FormatSeriesTitle(string title, VPModel.Indicator indicator)
        {
            if (IndicatorTypeHelper.Invoke(indicator) == VPModel.EIndicatorType.PHigh)
            {
                title = InstanceHolder1394.Invoke(title, InstanceHolder0546.Invoke(indicator), UiResources.CyriRaPHigh);
            }
            else if (IndicatorTypeHelper.Invoke(indicator) == VPModel.EIndicatorType.PLow)
            {
                title = InstanceHolder1394.Invoke(title, InstanceHolder0546.Invoke(indicator), UiResources.CyriRaPLow);
            }
            return title;
        }

        private void ArrangeAxes()
        {
            Steema.TeeChart.Drawing.Graphics3D graphics = ChartBoundsReader.Invoke(chart);
            Steema.TeeChart.Drawing.ChartFont labelFont = SingletonHolder0722.Invoke(InstanceHolder078.Invoke(SingletonHolder1117.Invoke(SingletonHolder0015.Invoke(chart))));
            int leftWidth, rightWidth;
            System.DateTime viewDate = InstanceHolder0252.Invoke(View);
            leftWidth = Sentinel027.Call(SentinelEightyThree.Invoke(graphics, labelFont, SingletonHolder1115.Call(ref viewDate))) - SentinelHolder015.Invoke(InstanceHolder078.Invoke(SingletonHolder1117.Invoke(SingletonHolder0015.Invoke(chart))));
            rightWidth = InstanceHolder0444.Invoke(InstanceHolder0792.Invoke(SingletonHolder0015.Invoke(chart))) ? InstanceHolder106.Call(MeasureAxisSpan(InstanceHolder0792.Invoke(SingletonHolder0015.Invoke(chart)))) : 0;
            System.Collections.IEnumerator axes = InstanceHolder113.Invoke(SentinelThirteen.Invoke(SingletonHolder0015.Invoke(chart)));
            try
            {
                while (SingletonHolder0976.Invoke(axes))
                {
                    Steema.TeeChart.Axis axis = (Steema.TeeChart.Axis)SentinelEighty.Invoke(axes);
                    if (InstanceHolder0444.Invoke(axis))
                    {
                        int span = InstanceHolder106.Call(SpanHolder.Call(MeasureAxisSpan(axis)));
                        Holder10.Invoke(InstanceHolder078.Invoke(axis), span);
                        if (SingletonHolder124.Invoke(axis))
                        {
                            rightWidth = SingletonHolder1075.Call(rightWidth, span);
                        }
                        else
                        {
                            leftWidth = SingletonHolder1075.Call(leftWidth, span);
                        }
                    }
                }
            }
            finally
            {
                System.IDisposable disposable = axes as System.IDisposable;
                if (disposable != null)
                {
                    SingletonHolder0826.Invoke(disposable);
                }
            }
            if (InstanceHolder0444.Invoke(SingletonHolder0893.Invoke(SingletonHolder0015.Invoke(chart))))
            {
                InstanceHolder27.Invoke(PanelHolder.Invoke(chart), 0d);
                Holder10.Invoke(InstanceHolder078.Invoke(SingletonHolder0893.Invoke(SingletonHolder0015.Invoke(chart))), leftWidth);
            }
            else
            {
                Holder10.Invoke(InstanceHolder078.Invoke(SingletonHolder0893.Invoke(SingletonHolder0015.Invoke(chart))), 0);
                InstanceHolder27.Invoke(PanelHolder.Invoke(chart), leftWidth + InstanceHolder1007.Invoke(InstanceHolder0254.Invoke(SingletonHolder0893.Invoke(SingletonHolder0015.Invoke(chart)))) + InstanceHolder1007.Invoke(SingletonHolder127.Invoke(SingletonHolder0893.Invoke(SingletonHolder0015.Invoke(chart)))) + InstanceHolder1007.Invoke(SingletonHolder89.Invoke(SingletonHolder0893.Invoke(SingletonHolder0015.Invoke(chart)))));
            }
            if (InstanceHolder0444.Invoke(InstanceHolder0792.Invoke(SingletonHolder0015.Invoke(chart))))
            {
                SingletonHolder0394.Invoke(PanelHolder.Invoke(chart), 0d);
                Holder10.Invoke(InstanceHolder078.Invoke(InstanceHolder0792.Invoke(SingletonHolder0015.Invoke(chart))), rightWidth);
            }
            else
            {
                SingletonHolder0394.Invoke(PanelHolder.Invoke(chart), rightWidth + InstanceHolder1007.Invoke(InstanceHolder0254.Invoke(InstanceHolder0792.Invoke(SingletonHolder0015.Invoke(chart)))) + InstanceHolder1007.Invoke(SingletonHolder127.Invoke(InstanceHolder0792.Invoke(SingletonHolder0015.Invoke(chart)))) + InstanceHolder1007.Invoke(SingletonHolder89.Invoke(InstanceHolder0792.Invoke(SingletonHolder0015.Invoke(chart)))) + 16);
            }
            InstanceHolder1202.Invoke(SingletonHolder068.Invoke(InstanceHolder0733.Invoke(Holder104.Invoke(chart))), 80);
            Sentinel134.Invoke(BevelHolder.Invoke(PanelHolder.Invoke(chart)), Steema.TeeChart.Drawing.BevelStyles.None);
            Sentinel097.Invoke(BevelHolder.Invoke(PanelHolder.Invoke(chart)), Steema.TeeChart.Drawing.BevelStyles.None);
        }
    }
}
