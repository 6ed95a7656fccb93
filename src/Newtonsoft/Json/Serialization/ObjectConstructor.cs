/*
 * Creates an object from a params argument list; the result is typed as object whatever T is.
 */
namespace Newtonsoft.Json.Serialization
{
	public delegate object ObjectConstructor<T>(params object[] args);
}
