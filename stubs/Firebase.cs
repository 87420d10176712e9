// Stand-in for the Firebase Unity SDK (Firebase, Firebase.Analytics): dependencies are always available
// and analytics calls print one line each instead of being sent.
using System;
using System.Threading.Tasks;

namespace Firebase
{
	public enum DependencyStatus
	{
		Available,
		UnavailableOther
	}

	public class FirebaseApp
	{
		public static Task<DependencyStatus> CheckAndFixDependenciesAsync()
		{
			return Task.FromResult(DependencyStatus.Available);
		}
	}
}

namespace Firebase.Analytics
{
	public static class FirebaseAnalytics
	{
		public const string UserPropertySignUpMethod = "sign_up_method";

		public static void SetAnalyticsCollectionEnabled(bool enabled)
		{
			Console.WriteLine("[firebase] collection " + (enabled ? "enabled" : "disabled"));
		}

		public static void SetUserProperty(string name, string property)
		{
			Console.WriteLine("[firebase] user property " + name + "=" + property);
		}

		public static void SetUserId(string userId)
		{
			Console.WriteLine("[firebase] user id " + userId);
		}

		public static void LogEvent(string name, string parameterName, string parameterValue)
		{
			Console.WriteLine("[firebase] event " + name + " " + parameterName + "=" + parameterValue);
		}
	}
}
