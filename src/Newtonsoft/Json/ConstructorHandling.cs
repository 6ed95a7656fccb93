/*
 * Whether deserialization may use a non-public default constructor; Default is zero.
 */
namespace Newtonsoft.Json
{
	public enum ConstructorHandling
	{
		Default,
		AllowNonPublicDefaultConstructor
	}
}
