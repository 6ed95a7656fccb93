/*
 * Two behaviour types: Type1 at 0 and Type2 at 1.
 */
namespace Almevia
{
    public enum PlayerBehaviourType
    {
        Type1,
        Type2 
    }
}
