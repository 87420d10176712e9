/*
 * Stats contract: loadPlayerStats takes a client and reload flag, returning a PendingResult.
 */
using Com.Google.Android.Gms.Common.Api;

namespace Com.Google.Android.Gms.Games.Stats
{
	public interface Stats
	{
		PendingResult<Stats_LoadPlayerStatsResultObject> loadPlayerStats (GoogleApiClient apiClient, bool forceReload);
	}
}
