// Stand-in for the Igaworks Unity plug-in for Android (IgaworksUnityAOS): Adbrix analytics and LiveOps
// push calls print one line each instead of being sent or scheduled.
using System;

namespace IgaworksUnityAOS
{
	public class IgaworksUnityPluginAOS
	{
		public static void InitPlugin()
		{
			Console.WriteLine("[igaworks] init");
		}

		public static class Common
		{
			public static void startSession()
			{
				Console.WriteLine("[igaworks] session start");
			}

			public static void endSession()
			{
				Console.WriteLine("[igaworks] session end");
			}

			public static void setUserId(string userId)
			{
				Console.WriteLine("[igaworks] user id " + userId);
			}
		}

		public static class LiveOps
		{
			public static void initialize()
			{
				Console.WriteLine("[igaworks] liveops init");
			}

			public static void resume()
			{
				Console.WriteLine("[igaworks] liveops resume");
			}

			public static void setStackingNotificationOption(bool a, bool b, string c, string d, string e, string f)
			{
				Console.WriteLine("[igaworks] stacking " + a + " " + b);
			}

			public static void setNormalClientPushEvent(int deliveryTime, string bodyText, int eventId, bool alwaysIsShown)
			{
				Console.WriteLine("[igaworks] push " + eventId + " in " + deliveryTime + "s: " + bodyText);
			}
		}

		public static class Adbrix
		{
			public enum Currency
			{
				KR_KRW,
				US_USD
			}

			public static void firstTimeExperience(string activityName)
			{
				Console.WriteLine("[igaworks] first time " + activityName);
			}

			public static void firstTimeExperience(string activityName, string param)
			{
				Console.WriteLine("[igaworks] first time " + activityName + " " + param);
			}

			public static void retention(string activityName)
			{
				Console.WriteLine("[igaworks] retention " + activityName);
			}

			public static void retention(string activityName, string param)
			{
				Console.WriteLine("[igaworks] retention " + activityName + " " + param);
			}

			public static void purchase(string orderId, string productId, string productName, double price, int quantity, Currency currency, string category)
			{
				Console.WriteLine("[igaworks] purchase " + productId + " " + price + " " + currency);
			}
		}
	}
}
