/*
 * Four store identifiers numbered 0 to 3 in declaration order.
 */
namespace Almevia
{
    public enum StoreIDs
    {
        AppleStore = 0,
        PlayStore,
        NNAppStore,
        Mobango,
    }
}
