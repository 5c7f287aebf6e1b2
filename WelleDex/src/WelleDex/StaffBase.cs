/*
 * Base of Staff. Staff uses no member of it, so it holds none.
 */
namespace WelleDex
{
	public abstract class StaffBase
	{
	}
}
