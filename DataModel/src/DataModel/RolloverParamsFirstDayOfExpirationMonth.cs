/*
 * Rollover parameter with no settings, so CopyFrom copies nothing.
 */
namespace DataModel
{
    public class RolloverParamsFirstDayOfExpirationMonth : IRolloverParam
    {
        public void CopyFrom(IRolloverParam copy)
        {
        }
    }
}
