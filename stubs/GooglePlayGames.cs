// Stand-in for the Google Play Games plug-in for Unity: a local platform behind UnityEngine.Social that
// signs in at once and keeps achievements and scores in memory, plus empty types the game's SDK files name.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform
	{
		private static PlayGamesPlatform sInstance;

		private PlayGamesLocalUser m_localUser = new PlayGamesLocalUser();
		private Dictionary<string, double> m_progress = new Dictionary<string, double>();
		private Dictionary<string, int> m_steps = new Dictionary<string, int>();
		private Dictionary<string, long> m_scores = new Dictionary<string, long>();

		public static PlayGamesPlatform Instance
		{
			get
			{
				if (sInstance == null)
					sInstance = new PlayGamesPlatform();
				return sInstance;
			}
		}

		public static PlayGamesPlatform Activate()
		{
			UnityEngine.Social.Active = Instance;
			Console.WriteLine("[playgames] activated");
			return Instance;
		}

		public ILocalUser localUser { get { return m_localUser; } }

		public void SignOut()
		{
			m_localUser.SignOut();
			Console.WriteLine("[playgames] signed out");
		}

		/// <summary>
		/// Steps add up without limit here; the real service caps them at the achievement's total.
		/// </summary>
		public void IncrementAchievement(string id, int steps, Action<bool> callback)
		{
			int total;
			m_steps.TryGetValue(id, out total);
			total += steps;
			m_steps[id] = total;
			Console.WriteLine("[playgames] achievement " + id + " +" + steps + " = " + total);
			if (callback != null)
				callback(true);
		}

		public void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			m_progress[achievementID] = progress;
			Console.WriteLine("[playgames] achievement " + achievementID + " " + progress);
			if (callback != null)
				callback(true);
		}

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			m_scores[board] = score;
			Console.WriteLine("[playgames] score " + score + " posted to " + board);
			if (callback != null)
				callback(true);
		}

		/// <summary>
		/// Only prints; the real plug-in opens the achievements screen.
		/// </summary>
		public void ShowAchievementsUI()
		{
			Console.WriteLine("[playgames] achievements shown");
		}

		public void ShowLeaderboardUI()
		{
			Console.WriteLine("[playgames] leaderboards shown");
		}
	}

	internal class PlayGamesLocalUser : ILocalUser
	{
		private bool m_bAuthenticated = false;

		public bool authenticated { get { return m_bAuthenticated; } }

		/// <summary>
		/// Sign-in always succeeds at once with no UI, unlike the real plug-in, where it can fail
		/// or be cancelled.
		/// </summary>
		public void Authenticate(Action<bool> callback)
		{
			m_bAuthenticated = true;
			Console.WriteLine("[playgames] signed in as " + Environment.UserName);
			if (callback != null)
				callback(true);
		}

		public void SignOut()
		{
			m_bAuthenticated = false;
		}
	}

	// Empty types below exist only so the game's SDK-shaped files compile.
	public class PlayerStats
	{
	}
}

namespace GooglePlayGames.BasicApi
{
	public class PlayGamesClientConfiguration
	{
	}

	public enum CommonStatusCodes
	{
		Success
	}

	public enum Gravity
	{
		Top
	}
}

namespace GooglePlayGames.Native.PInvoke
{
	public class PlatformConfiguration
	{
	}

	public class TokenClient
	{
	}
}

namespace GooglePlayGames.OurUtils
{
	internal static class Misc
	{
	}
}

namespace Com.Google.Android.Gms.Common.Api
{
	public class Status
	{
	}

	public class GoogleApiClient
	{
	}

	public class PendingResult<R>
	{
	}
}

namespace Com.Google.Android.Gms.Games.Stats
{
	public class Stats_LoadPlayerStatsResultObject
	{
	}
}
