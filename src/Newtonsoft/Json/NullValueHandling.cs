/*
 * Whether null values are written and read or skipped; Include is zero.
 */
namespace Newtonsoft.Json
{
	public enum NullValueHandling
	{
		Include,
		Ignore
	}
}
