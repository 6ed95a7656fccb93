/*
 * Delegate type taking no arguments and returning an object.
 */
namespace Newtonsoft.Json.Utilities
{
	public delegate object D1();
}
