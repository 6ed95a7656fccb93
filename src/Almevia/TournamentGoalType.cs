/*
 * A single goal type, eBadges, fixed at 1, so zero matches no member.
 */
namespace Almevia
{
    public enum TournamentGoalType
    {
        eBadges = 1
    }
}
