/*
 * Extends Result with getPlayerStats, so one object carries both status and player stats.
 */
using GooglePlayGames.OurUtils;
using Com.Google.Android.Gms.Common.Api;
using GooglePlayGames;

namespace Com.Google.Android.Gms.Games.Stats
{
	public interface Stats_LoadPlayerStatsResult : Result
	{
		PlayerStats getPlayerStats ();
	}

}
