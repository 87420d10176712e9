/*
 * Result contract: any implementer reports its outcome through getStatus.
 */
using GooglePlayGames;
namespace Com.Google.Android.Gms.Common.Api
{
	public interface Result
	{
		Status getStatus ();
	}
}
