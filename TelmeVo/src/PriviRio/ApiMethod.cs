/*
 * Names of the data service's operations, which callers pass as the caller name of
 * DataServiceClient.Invoke.
 */
namespace TelmeVo.PriviRio
{
	public enum ApiMethod
	{
		GetEdgeTime
	}
}
