/*
 * Whether deserialization reuses existing objects, replaces them, or picks automatically.
 */
namespace Newtonsoft.Json
{
	public enum ObjectCreationHandling
	{
		Auto,
		Reuse,
		Replace
	}
}
