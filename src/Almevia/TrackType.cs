/*
 * Track states with explicit values: undefined 0, open 1, closed 2.
 */
namespace Almevia
{
    public enum TrackType
    {
        eUnDefined = 0,
        eOpen = 1,
        eClosed = 2,
    }
}
