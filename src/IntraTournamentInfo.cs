using System.Collections.Generic;
using ZaldaLia.ClanSystem;

/// <summary>
/// The crew's running intra-crew tournament: the server's tournament record and the members'
/// leaderboard entries.
/// </summary>
public class IntraTournamentInfo
{
	public TournamentInfo SERVER_TOURNAMENT_DETAILS { get; set; }

	public List<GeneralLeaderboard> PLAYER_INFO { get; set; }
}
