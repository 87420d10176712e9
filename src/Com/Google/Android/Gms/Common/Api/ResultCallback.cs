/*
 * Callback contract receiving a result of type R, constrained to implement Result.
 */
using Com.Google.Android.Gms.Common.Api;
namespace Com.Google.Android.Gms.Common.Api
{
	public interface ResultCallback<R> where R : Result
	{
		void onResult (R result);
	}
}
