/*
 * What happens on a reference loop: an error, skipping it, or serializing anyway.
 */
namespace Newtonsoft.Json
{
	public enum ReferenceLoopHandling
	{
		Error,
		Ignore,
		Serialize
	}
}
