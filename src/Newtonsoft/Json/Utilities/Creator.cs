/*
 * Parameterless factory delegate returning a new T.
 */
namespace Newtonsoft.Json.Utilities
{
	internal delegate T Creator<T>();
}
