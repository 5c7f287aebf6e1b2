namespace VPModel
{
    /*how the chart shows its price lines, as the report's footer lists them (FormReport)*/
    public class DisplaySettings
    {
        /*which price ends the open segment*/
        public EOpenEndingType OpenEndingType { get; set; }

        public bool ShowOpenSeg { get; set; }

        public bool ShowCloseSeg { get; set; }

        /*the share of the data left out, in percent*/
        public double ExcludedData { get; set; }
    }

    public enum EOpenEndingType { Close }

    public static class EOpenEndingTypeExtensions
    {
        public static string ToDescriptiveString(this EOpenEndingType openEndingType)
        {
            return openEndingType.ToString();
        }
    }
}
