/*
 * Two-state value marking whether something is a booster accumulator.
 */
namespace Almevia
{
    public enum BoosterAccumulatorType
    {
        eNonBoosterAccumulator,
        eBoosterAccumulator
    }
}
