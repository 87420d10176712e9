/*
 * Checks the popups and panels by sending commands to the player process and reading what it
 * prints. Each case starts on a new prefs file; the cases that check saving quit and reopen a
 * Session on the same file. Games are played to the end through Session.Solve where a case needs
 * points or records. The Sudoku helpers supply the expected boards and notes for the help pages.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

/// <summary>
/// The popups and panels, each case from a fresh profile through the player.
/// </summary>
public class PopupTests
{
	[Fact]
	public void Changing_difficulty_midgame_asks_then_starts_a_game_at_that_level()
	{
		using Session s = new Session();
		int[] board = Screen.Board(s.Start());
		// Picks level 2 in the difficulty popup while a game is in progress, which asks before
		// ending the game.
		string ask = s.Do("tap 2_Pause_Btn", "tap 4_Difficult_Btn", "tap 10_DIFF_2_Btn", "tap 5_Change_Btn");
		Assert.Equal("Changing the difficulty ends the game in progress. Change it?", Screen.Label(ask, "Message"));
		// Answering No keeps the current board.
		Assert.Equal(board, Screen.Board(s.Do("tap 5_Btn_No")));

		string changed = s.Do("tap 5_Change_Btn", "tap 5_Btn_Yes");
		Assert.Equal("Normal", Screen.Label(changed, "Difficulty"));
		// The Normal level leaves 34 givens. The difficulty popup stays open over the new game.
		Assert.Equal(34, Screen.Board(changed).Count(n => n > 0));
		Assert.Equal(new[] { "Game", "DiffPopup" }, Screen.Open(changed));
	}

	[Fact]
	public void Mascots_unlock_by_total_points_and_the_pick_is_saved_and_shown()
	{
		using Session s = new Session();
		string locked = s.Do("tap 1_Char_Btn");
		// A fresh profile has mascot 0 selected and mascots 1 to 9 locked; the first unlock costs
		// 5000 points.
		Assert.Equal("5000", Screen.Label(locked, "OpenPoint_1"));
		Assert.Equal(new[] { "Selected_0" }.Concat(Enumerable.Range(1, 9).Select(i => "Lock_" + i)),
			Screen.Items(locked, "shown").Where(n => n.StartsWith("Selected_") || n.StartsWith("Lock_")));

		// The first game on a profile opens help, which must be closed before the board can be
		// solved. One solve scores at most 2800, so it stays under 5000.
		string first = s.Solve(s.Do("tap CharPopup/4_Close_Btn", "tap 1_Start_Btn", "tap HelpPopup/4_Close_Btn"));
		Assert.DoesNotContain("OpenCharPopup", Screen.Open(first));
		// A second quick solve brings the total past 5000, for example 2797 + 2797 = 5594, so
		// mascot 1 unlocks.
		string second = s.Solve(s.Do("tap 6_Next_Btn"));
		Assert.Contains("OpenCharPopup", Screen.Open(second));
		Assert.Contains("OpenChar_1", Screen.Items(second, "shown"));

		// After the unlock popup and a new game, the test exits to the title to open the mascot
		// list again.
		string unlocked = s.Do("tap OpenCharPopup/5_Btn_Ok", "tap 6_Next_Btn", "tap 2_Pause_Btn", "tap 4_Exit_Btn", "tap 1_Char_Btn");
		Assert.DoesNotContain("Lock_1", Screen.Items(unlocked, "shown"));
		Assert.Contains("Lock_2", Screen.Items(unlocked, "shown"));

		// Tapping the still-locked mascot 2 only logs that it is covered. Tapping mascot 1 selects
		// it, and the title art switches when the popup closes.
		string picked = s.Do("tap CharItem_2", "tap CharItem_1", "tap CharPopup/4_Close_Btn");
		Assert.Contains("CharItem_2 is covered", picked);
		Assert.Contains("TitleChar_1", Screen.Items(picked, "shown"));
		Assert.DoesNotContain("TitleChar_0", Screen.Items(picked, "shown"));
		s.Quit();

		using Session again = new Session(s.Prefs);
		// The selection is read back from the saved prefs by a new process.
		Assert.Contains("TitleChar_1", Screen.Items(again.Do(), "shown"));
	}

	[Fact]
	public void Shop_shows_the_store_prices_and_an_unpaid_purchase_fails()
	{
		using Session s = new Session();
		string shop = s.Do("tap 1_Shop_Btn");
		// Four price labels are read from the store, in button order.
		Assert.Equal(new[] { "$ 0.99", "$ 1.99", "$ 4.99", "$ 1.99" }, Enumerable.Range(0, 4).Select(i => Screen.Label(shop, "Price_" + i)));

		// The store does not pay in this process, so the unlimited-hint purchase fails.
		string failed = s.Do("tap 5_Hint_unlimit_Btn");
		Assert.Contains("[store] purchase sudoku_hint_unlimit: not paid", failed);
		Assert.Equal("The purchase failed.", Screen.Label(failed, "Message"));
		string closed = s.Do("tap 5_Btn_Ok");
		Assert.DoesNotContain("UnlimitMask", Screen.Items(closed, "shown"));
		Assert.Contains("5_Hint_unlimit_Btn", Screen.Items(closed, "buttons"));
		// After a failed purchase, the lock mask is not shown, the button remains, and a new game
		// still starts with three hints.
		Assert.Equal("3", Screen.Label(s.Do("tap ShopPopup/4_Close_Btn", "tap 1_Start_Btn"), "HintCount"));
	}

	[Fact]
	public void Settings_switch_sound_and_notifications_and_cycle_the_language()
	{
		using Session s = new Session();
		// The first show consumes the startup output, so the next result holds only the settings
		// changes.
		s.Do();
		string off = s.Do("tap 1_Setting_Btn", "tap 5_SoundOn_Btn", "tap 5_NotiOn_Btn");
		Assert.Contains("7_SoundOff_Btn", Screen.Items(off, "buttons"));
		Assert.Contains("7_NotiOff_Btn", Screen.Items(off, "buttons"));
		// With notifications off, no push line is printed.
		Assert.DoesNotContain("[igaworks] push", off);
		// Turning notifications back on schedules the push again, one day out.
		Assert.Contains("[igaworks] push 1 in 86400s", s.Do("tap 7_NotiOff_Btn"));

		// The language button moves to Korean, and the push is scheduled again with Korean text.
		string korean = s.Do("tap 10_Lang_Btn");
		Assert.Equal("ko", Screen.Value(korean, "sprite LangFlag"));
		Assert.Contains("[igaworks] push 1 in 86400s: 새로운 문제가 기다리고 있어요.", korean);
		string silent = s.Do("tap SettingPopup/4_Close_Btn", "tap 1_Start_Btn");
		// Sound is still off, so starting a game prints no sound lines, and the difficulty name is
		// in Korean.
		Assert.DoesNotContain("[sound]", silent);
		Assert.Equal("입문", Screen.Label(silent, "Difficulty"));
		s.Quit();

		using Session again = new Session(s.Prefs);
		string title = again.Do();
		// Both the sound setting and the language are saved, so a new process on the same prefs
		// file starts silent and in Korean.
		Assert.DoesNotContain("[sound]", title);
		Assert.Equal("ko", Screen.Value(again.Do("tap 1_Setting_Btn"), "sprite LangFlag"));
	}

	[Fact]
	public void Statistics_count_clears_and_their_time_and_reset_after_a_yes()
	{
		using Session s = new Session();
		string result = s.Solve(s.Start());
		// The statistics panel is reached from the title, so the next game is started and then
		// exited first.
		string stats = s.Do("tap 6_Next_Btn", "tap 2_Pause_Btn", "tap 4_Exit_Btn", "tap 1_Statistic_Btn");
		// The single beginner clear counts at level 0. Level 1 stays at zero, and the total counts
		// the one clear.
		Assert.Equal("1", Screen.Label(stats, "ClearCount_0"));
		Assert.Equal("0", Screen.Label(stats, "ClearCount_1"));
		Assert.Equal("1", Screen.Label(stats, "ClearCount_Total"));
		// The panel shows the clear time and total points that the result screen showed.
		Assert.Equal(Screen.Label(result, "PlayTime"), Screen.Label(stats, "ClearTime_0"));
		Assert.Equal(Screen.Label(result, "TotalPoint"), Screen.Label(stats, "TotalPoint"));

		Assert.Equal("Reset all records?", Screen.Label(s.Do("tap 5_Reset_Btn"), "Message"));
		// Yes confirms the reset, and the same panel then shows zero clears and zero points.
		string reset = s.Do("tap 5_Btn_Yes");
		Assert.Equal("All records were reset.", Screen.Label(reset, "Message"));
		Assert.Equal("0", Screen.Label(reset, "ClearCount_Total"));
		Assert.Equal("0", Screen.Label(reset, "TotalPoint"));
	}

	[Fact]
	public void Achievements_popup_opens_the_play_games_boards()
	{
		using Session s = new Session();
		// The two buttons in the achievements popup log calls to open the Google Play Games
		// achievements and leaderboards.
		string shown = s.Do("tap 1_Achive_Btn", "tap 7_Ahcive_Btn", "tap 7_Ranking_Btn");
		Assert.Contains("AchivePopup", Screen.Open(shown));
		Assert.Contains("[playgames] achievements shown", shown);
		Assert.Contains("[playgames] leaderboards shown", shown);
	}

	[Fact]
	public void Rewarded_ad_gives_a_hint_then_counts_down_to_the_next()
	{
		using Session s = new Session();
		s.Start();
		string paused = s.Do("tap 2_Pause_Btn");
		// Before any ad has been watched, no countdown covers the reward button.
		Assert.DoesNotContain("WaitAD", Screen.Items(paused, "shown"));

		string watched = s.Do("tap 5_RewardAD_Btn");
		Assert.Contains("[ads] reward 1", watched);
		// A watched reward adds one hint, taking three to four, and starts a countdown shown as
		// 00:04.
		Assert.Equal("4", Screen.Label(watched, "HintCount"));
		Assert.Contains("WaitAD", Screen.Items(watched, "shown"));
		Assert.Equal("Free hint in 00:04", Screen.Label(watched, "WaitTime"));
		// Tapping during the countdown adds nothing.
		Assert.Equal("4", Screen.Label(s.Do("tap 5_RewardAD_Btn"), "HintCount"));

		// The countdown is over after five and a half seconds.
		Assert.DoesNotContain("WaitAD", Screen.Items(s.Do("wait 5.5"), "shown"));
	}

	[Fact]
	public void Back_closes_the_top_popup_pauses_a_game_and_asks_before_quitting()
	{
		using Session s = new Session();
		// With the store not paying, the five-hint purchase fails and its message stacks on the
		// shop.
		s.Do("tap 1_Shop_Btn", "tap 5_Hint_5_Btn");
		// Each back closes only the top popup: first the message, then the shop.
		Assert.Equal(new[] { "Title", "ShopPopup" }, Screen.Open(s.Do("back")));
		Assert.Equal(new[] { "Title" }, Screen.Open(s.Do("back")));
		// Back on the bare title asks before quitting, and a second back dismisses the question.
		Assert.Equal("Quit the game?", Screen.Label(s.Do("back"), "Message"));
		Assert.Equal(new[] { "Title" }, Screen.Open(s.Do("back")));

		s.Start();
		// In a game, back opens the pause menu, and back again closes it.
		Assert.Equal(new[] { "Game", "Pause" }, Screen.Open(s.Do("back")));
		Assert.Equal(new[] { "Game" }, Screen.Open(s.Do("back")));
		s.Do("tap 2_Pause_Btn", "tap 4_Exit_Btn", "back");
		// Confirming the quit from the title ends the analytics session.
		Assert.Contains("[igaworks] session end", s.Do("tap 5_Btn_Yes"));
	}

	[Fact]
	public void Help_pages_show_the_rules_on_the_sample_board()
	{
		using Session s = new Session();
		// On a fresh profile the first start opens the help pages, and they are still shown after
		// back.
		string first = s.Do("tap 1_Start_Btn", "back");
		Assert.Contains("HelpPopup", Screen.Open(first));
		Assert.Equal("1/6", Screen.Label(first, "Page"));
		Assert.Equal("Fill every empty cell with a digit from 1 to 9.", Screen.Label(first, "Desc"));
		// The sample board is printed under its own header, "board HelpBoard".
		int[] sample = Screen.Board(first, "HelpBoard");

		string row = s.Do("tap 5_Next_Btn");
		Assert.Equal("Each row holds every digit once.", Screen.Label(row, "Desc"));
		// Page 2 highlights row 4, cells 36 to 44, with H.
		Assert.Equal(new string('.', 36) + new string('H', 9) + new string('.', 36), Screen.Marks(row));

		// Page 5 marks the centre cell 40 with X and each of its 20 peers with H.
		string cross = Screen.Marks(s.Do("tap 5_Next_Btn", "tap 5_Next_Btn", "tap 5_Next_Btn"));
		for (int i = 0; i < 81; i++)
			Assert.Equal(i == 40 ? 'X' : Sudoku.Peer(i, 40) ? 'H' : '.', cross[i]);

		string memo = s.Do("tap 5_Next_Btn");
		Assert.Equal("6/6", Screen.Label(memo, "Page"));
		// The last page has no Next button. Its notes equal the candidates of each empty cell on
		// the sample board.
		Assert.DoesNotContain("5_Next_Btn", Screen.Items(memo, "buttons"));
		var notes = Screen.Notes(memo);
		for (int i = 0; i < 81; i++)
			Assert.Equal(sample[i] == 0 ? Sudoku.Candidates(sample, i) : null, notes.GetValueOrDefault(i));

		Assert.Equal("5/6", Screen.Label(s.Do("tap 5_Prev_Btn"), "Page"));
		Assert.DoesNotContain("HelpPopup", Screen.Open(s.Do("tap HelpPopup/4_Close_Btn")));
		// Help opened again from the pause menu starts back at page 1.
		Assert.Equal("1/6", Screen.Label(s.Do("tap 2_Pause_Btn", "tap 3_Help_Btn"), "Page"));
		Assert.DoesNotContain("HelpPopup", Screen.Open(s.Do("back")));
	}

	[Fact]
	public void More_popup_opens_and_closes()
	{
		using Session s = new Session();
		// The More popup opens from the title and its close button returns to the title alone.
		Assert.Contains("MorePopup", Screen.Open(s.Do("tap 1_More_Btn")));
		Assert.Equal(new[] { "Title" }, Screen.Open(s.Do("tap MorePopup/4_Close_Btn")));
	}
}
