/*
 * User-data entity pairing an enumeration name with an ordinal; New returns a fresh instance.
 */
namespace VPModel
{
    public class IndicatorType : UserDataEntity
    {
        public override Entity New()
        {
            return new IndicatorType();
        }

        public string Enumeration { get; set; }

        public int Ordinal { get; set; }
    }
}
