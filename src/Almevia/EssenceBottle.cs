/*
 * Pairs an ingredient type with a count; a default instance holds eNone and 0.
 */
namespace Almevia
{
    public struct EssenceBottle
    {
        public IngredientsType mIngType;
        public int mCount;
    }
}
