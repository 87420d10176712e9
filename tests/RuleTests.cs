/*
 * Checks the rules below play: how many givens each level deals, the records saved after games,
 * the store paying, and how interstitial ads are spaced. The records case reads the saved UserInfo
 * straight from the prefs file by undoing its JSON, Base64 and BinaryFormatter layers. The
 * paid-store case cannot use a separate process, so it runs Program.Main in this process on
 * redirected console streams and then reopens the same prefs file in a normal Session.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text.Json;
using Xunit;

/// <summary>
/// The rules play rests on: generation by level, records, the paid store and the ad turns.
/// </summary>
public class RuleTests
{
	/// <summary>
	/// Parses the result's PlayTime the same way, so "00:07" becomes 7 seconds.
	/// </summary>
	static int Seconds(string result)
	{
		return (int)TimeSpan.Parse("0:" + Screen.Label(result, "PlayTime")).TotalSeconds;
	}

	[Fact]
	public void Expert_puzzles_keep_one_solution_with_26_givens()
	{
		using Session s = new Session();
		// The level is chosen from the title before any game, then the difficulty popup is closed.
		string chosen = s.Do("tap 1_Difficult_Btn", "tap 10_DIFF_4_Btn", "tap 5_Change_Btn", "tap DiffPopup/4_Close_Btn");
		Assert.Equal("Expert", Screen.Label(chosen, "Difficulty"));
		int[] board = Screen.Board(s.Start());
		Assert.Equal(26, board.Count(n => n > 0));
		// Count mutates this board, which is not needed afterwards.
		Assert.Equal(1, Sudoku.Count(board, 2));
	}

	[Fact]
	public void Results_keep_the_best_time_the_average_and_the_streaks()
	{
		using Session s = new Session();
		// The slow game waits two seconds before its last cell, so its time is longer than the
		// fast one.
		string slow = s.Solve(s.Start(), "wait 2");
		string fast = s.Solve(s.Do("tap 6_Next_Btn"));
		// The third game is thrown away with Retry and New, which the record counts as a loss.
		s.Do("tap OpenCharPopup/5_Btn_Ok", "tap 6_Next_Btn", "tap 2_Pause_Btn", "tap 4_Retry_Btn", "tap 5_Btn_New");
		s.Quit();

		// The records are stored as Base64 text under UINFO_DATA in the prefs file's strings
		// section.
		string saved = JsonDocument.Parse(File.ReadAllText(s.Prefs)).RootElement.GetProperty("strings").GetProperty("UINFO_DATA").GetString();
		UserInfo info = (UserInfo)new BinaryFormatter().Deserialize(new MemoryStream(Convert.FromBase64String(saved)));
		RECORD_DATA record = info.recordData[0];
		Assert.Equal(2, record.winCount);
		Assert.Equal(1, record.loseCount);
		Assert.Equal(Seconds(fast), record.bestTime);
		// The average is taken with integer division, so times of 5 and 3 seconds give 4.
		Assert.Equal((Seconds(slow) + Seconds(fast)) / 2, record.avearage_time);
		// The loss ends the current streak at 0, while the best streak keeps the two wins before
		// it.
		Assert.Equal(0, record.win_streak);
		Assert.Equal(2, record.best_streak);
		Assert.False(record.bWinLast);
		Assert.Equal(int.Parse(Screen.Label(fast, "Score")), record.bestScore);
		Assert.Equal(int.Parse(Screen.Label(fast, "TotalPoint")), info.totalPoint);
	}

	[Fact]
	public void Ads_between_games_keep_their_term_and_every_third_is_the_house_ad()
	{
		using Session s = new Session();
		Assert.Contains("[ads] interstitial shown interstitial", s.Solve(s.Start()));
		// A solve started straight after the first shows no interstitial.
		Assert.DoesNotContain("[ads] interstitial shown", s.Solve(s.Do("tap 6_Next_Btn")));
		Assert.Contains("[ads] interstitial shown interstitial", s.Solve(s.Do("wait 5", "tap OpenCharPopup/5_Btn_Ok", "tap 6_Next_Btn")));
		// Five-second waits come before the later solves. The third interstitial shown is the
		// house ad.
		Assert.Contains("[ads] interstitial shown house", s.Solve(s.Do("wait 5", "tap 6_Next_Btn")));
	}

	[Fact]
	public void A_free_allowance_stored_at_an_earlier_launch_skips_the_next_interstitial()
	{
		string prefs = Session.NewPrefs();
		Directory.CreateDirectory(Path.GetDirectoryName(prefs));
		// Stores an allowance of one free game before launch, so the first solve shows no
		// interstitial and the second does.
		File.WriteAllText(prefs, "{\"strings\":{},\"ints\":{\"INTER_FREE_COUNT\":1}}");
		using Session s = new Session(prefs);
		Assert.DoesNotContain("[ads] interstitial shown", s.Solve(s.Start()));
		Assert.Contains("[ads] interstitial shown interstitial", s.Solve(s.Do("tap 6_Next_Btn")));
	}

	class Manager : MonoSingleton<Manager> { }

	[Fact]
	public void Removing_a_second_copy_of_a_manager_keeps_the_first()
	{
		// The first access creates the instance that a later copy must not replace.
		Manager first = Manager.Instance;
		UnityEngine.Object.Destroy(new UnityEngine.GameObject("Copy").AddComponent<Manager>());
		Assert.Same(first, Manager.Instance);
	}

	/// <summary>
	/// The store pays only on this in-process call, so the game runs here, fed the same commands.
	/// </summary>
	[Fact]
	public void Paid_purchases_grant_and_save_hints_unlimited_hints_and_no_ads()
	{
		string prefs = Session.NewPrefs();
		StringWriter output = new StringWriter();
		TextWriter stdout = Console.Out;
		TextReader stdin = Console.In;
		// Program.Main reads the prefs path from this variable and its commands from standard
		// input, ending when the input runs out.
		Environment.SetEnvironmentVariable("PLAYERPREFS_PATH", prefs);
		Console.SetOut(output);
		Console.SetIn(new StringReader(string.Join("\n",
			"tap 1_Shop_Btn", "tap 5_Hint_5_Btn", "tap ShopPopup/4_Close_Btn", "tap 1_Start_Btn", "tap HelpPopup/4_Close_Btn", "show",
			"tap 2_Pause_Btn", "tap 4_Exit_Btn", "tap 1_Shop_Btn", "tap 5_Hint_unlimit_Btn", "tap 5_ad_free_Btn", "show")));
		// The paying flag and console streams are restored in finally, so later tests see an
		// unpaid store and normal output even if Main throws.
		AppStore.Store.SetPaying(true);
		try
		{
			Program.Main(new string[0]);
		}
		finally
		{
			AppStore.Store.SetPaying(false);
			Console.SetOut(stdout);
			Console.SetIn(stdin);
		}
		string paid = output.ToString();
		Assert.Contains("[store] purchase sudoku_hint_5: paid", paid);
		Assert.Contains("[igaworks] purchase sudoku_hint_5 1100 KR_KRW", paid);
		// Buying five hints raises the starting three to eight.
		Assert.Contains("label HintCount: 8", paid);
		Assert.Contains("UnlimitMask", Screen.Items(paid, "shown"));
		Assert.Contains("AdFreeMask", Screen.Items(paid, "shown"));
		// Only the output after the ad-free tap is searched, so the banner removal must follow
		// that purchase.
		Assert.Contains("[ads] banner removed", paid.Substring(paid.IndexOf("> tap 5_ad_free_Btn")));

		using Session again = new Session(prefs);
		Assert.DoesNotContain("[ads] banner shown", again.Do());
		string game = again.Do("tap 1_Start_Btn");
		// A new process on the saved prefs shows no banner, unlimited hints and no interstitial.
		Assert.Equal("∞", Screen.Label(game, "HintCount"));
		Assert.DoesNotContain("[ads] interstitial shown", again.Solve(game));
	}
}
