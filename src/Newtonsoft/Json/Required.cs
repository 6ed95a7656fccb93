/*
 * How strictly a member must be present: default, present but nullable, or always.
 */
namespace Newtonsoft.Json
{
	public enum Required
	{
		Default,
		AllowNull,
		Always
	}
}
