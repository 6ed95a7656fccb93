/*
 * Four bundle detail keys numbered 0 to 3: version, bundle, link, size.
 */
namespace Almevia
{
    public enum RecipeBundleDetails
    {
        eVersion,
        eBundle,
        eLink,
        eSize
    }
}
