/*
 * Three addiction levels in rising order, from 0 for least to 2 for heaviest.
 */
namespace Almevia
{
    public enum AddictionType
    {
        eLessAddicted,
        eFairlyAddicted,
        eHeavilyAddicted
    }
}
