/*
 * How DateTime values are converted when serialized: local, UTC, unspecified or round-tripped.
 */
namespace Newtonsoft.Json.Converters
{
	public enum JsonDateTimeSerializationMode
	{
		Local,
		Utc,
		Unspecified,
		RoundtripKind
	}
}
