/*
 * JSON output layout: None is compact and Indented adds indentation.
 */
namespace Newtonsoft.Json
{
	public enum Formatting
	{
		None,
		Indented
	}
}
