/*
 * Drives the player as a separate process through Session. Each case starts on a new PlayerPrefs
 * file, sends tap, double, wait and back commands, and reads the printed screen back through
 * Screen. Boards, peers, candidates and answers are worked out independently by the Sudoku helpers
 * and compared with what the game printed. Cases that need the whole game run through Start, which
 * closes the first-game help, or through Solve, which fills every empty cell with its answer.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

/// <summary>
/// Play on the board, each case from a fresh profile through the player.
/// </summary>
public class GameTests
{
	/// <summary>
	/// Scans row by row and returns the first cell holding 0, or -1 when the board has no empty
	/// cell.
	/// </summary>
	static int FirstEmpty(int[] board)
	{
		return System.Array.IndexOf(board, 0);
	}

	// The digits whose buttons show: nine placed hide a digit's button.
	static int[] Digits(int[] board)
	{
		// Counts how many of each digit are on the board and keeps only the digits with fewer than
		// nine. For example, when all nine 5s are placed, 5 is left out, so Num is never aimed at
		// a hidden button.
		return Enumerable.Range(1, 9).Where(d => board.Count(n => n == d) < 9).ToArray();
	}

	/// <summary>
	/// Builds the tap command for a digit button, for example Num(7) gives "tap 2_Num_7_Btn".
	/// </summary>
	static string Num(int digit)
	{
		return "tap 2_Num_" + digit + "_Btn";
	}

	static int Seconds(string text)
	{
		// The Time label reads as minutes and seconds. Prefixing "0:" makes TimeSpan.Parse read it
		// as hours, minutes and seconds, so "01:05" becomes "0:01:05", which is 65 seconds.
		return (int)System.TimeSpan.Parse("0:" + Screen.Label(text, "Time")).TotalSeconds;
	}

	[Fact]
	public void Start_makes_the_profile_and_shows_the_title()
	{
		using Session s = new Session();
		// With no commands, Do only sends show, so the result is everything printed from launch up
		// to the title screen.
		string title = s.Do();
		Assert.Contains("[ads] banner shown", title);
		Assert.Contains("[igaworks] push 1 in 86400s", title);
		Assert.Contains("[playgames] signed in", title);
		Assert.Contains("[sound] Lobby", title);
		Assert.Equal(new[] { "Title" }, Screen.Open(title));
		Assert.Contains("TitleChar_0", Screen.Items(title, "shown"));
		// A fresh profile starts a game with three hints.
		Assert.Equal("3", Screen.Label(s.Start(), "HintCount"));
	}

	[Fact]
	public void New_game_has_one_solution_and_the_beginner_givens()
	{
		using Session s = new Session();
		int[] board = Screen.Board(s.Start());
		// The beginner level leaves 45 of the 81 cells filled.
		Assert.Equal(45, board.Count(n => n > 0));
		// Count stops as soon as it reaches its limit, so a limit of 2 tells one solution apart
		// from several. It writes into the board it is given, hence the clone.
		Assert.Equal(1, Sudoku.Count((int[])board.Clone(), 2));
	}

	[Fact]
	public void Selecting_a_cell_highlights_its_lines_box_and_digit()
	{
		using Session s = new Session();
		int[] board = Screen.Board(s.Start());
		// Picks the first given cell so that the same-digit mark has other cells to show on.
		int cell = board.ToList().FindIndex(n => n > 0);
		string marks = Screen.Marks(s.Do("tap " + cell));
		for (int i = 0; i < 81; i++)
		{
			// Expected marks: S for the selected cell, = for any cell with the same digit, F for a
			// peer in its row, column or box, and . for the rest. The same-digit test comes first,
			// so a cell that is both gets =.
			char expected = i == cell ? 'S' : board[i] == board[cell] ? '=' : Sudoku.Peer(i, cell) ? 'F' : '.';
			Assert.Equal(expected, marks[i]);
		}
	}

	[Fact]
	public void Digits_clash_clear_and_hide_their_button_when_all_are_placed()
	{
		using Session s = new Session();
		int[] board = Screen.Board(s.Start());
		int[] answer = Sudoku.Solve(board);
		int cell = FirstEmpty(board);
		// A clashing digit whose button stays (nine placed would hide it).
		int given = Enumerable.Range(0, 81).First(i => board[i] > 0 && Sudoku.Peer(i, cell) && board.Count(n => n == board[i]) < 8);

		string clash = s.Do("tap " + cell, "tap 2_Num_" + board[given] + "_Btn");
		Assert.Equal(board[given], Screen.Board(clash)[cell]);
		// The clash list holds the selected cell and each peer that holds the same digit, in
		// ascending cell order.
		Assert.Equal(Enumerable.Range(0, 81).Where(i => i == cell || Sudoku.Peer(i, cell) && board[i] == board[given]).Select(i => i.ToString()),
			Screen.Items(clash, "clash"));

		// Tapping the same digit again on the still-selected cell clears it, and every clash mark
		// goes with it.
		string cleared = s.Do("tap 2_Num_" + board[given] + "_Btn");
		Assert.Equal(0, Screen.Board(cleared)[cell]);
		Assert.Empty(Screen.Items(cleared, "clash"));

		int digit = answer[cell];
		// Fills each empty cell whose answer is this digit, which brings the count to nine. The
		// earlier clash was cleared, so no stray copy adds to that count.
		string[] fill = Enumerable.Range(0, 81).Where(i => board[i] == 0 && answer[i] == digit)
			.SelectMany(i => new[] { "tap " + i, "tap 2_Num_" + digit + "_Btn" }).ToArray();
		string done = s.Do(fill);
		Assert.Equal(9, Screen.Board(done).Count(n => n == digit));
		Assert.DoesNotContain("2_Num_" + digit + "_Btn", Screen.Items(done, "buttons"));
	}

	[Fact]
	public void Note_mode_toggles_notes_from_the_button_or_a_double_tap()
	{
		using Session s = new Session();
		int[] board = Screen.Board(s.Start());
		int cell = FirstEmpty(board);
		int[] d = Digits(board);
		// Note mode is switched on, and d[0], d[1] and d[2] are noted. The second d[0] toggles
		// that note off, leaving d[1] and d[2]. Digits is ascending, so the expected note string
		// is ascending too.
		string notes = s.Do("tap " + cell, "tap 2_Note_Btn", Num(d[0]), Num(d[1]), Num(d[2]), Num(d[0]));
		Assert.Contains("NoteMode", Screen.Items(notes, "shown"));
		Assert.Equal("" + d[1] + d[2], Screen.Notes(notes)[cell]);
		Assert.Equal(0, Screen.Board(notes)[cell]);

		// A double tap leaves note mode and places d[3]. Placing a digit drops the cell's notes.
		string input = s.Do("double " + cell, Num(d[3]));
		Assert.DoesNotContain("NoteMode", Screen.Items(input, "shown"));
		Assert.Equal(d[3], Screen.Board(input)[cell]);
		Assert.False(Screen.Notes(input).ContainsKey(cell));
	}

	[Fact]
	public void Erase_clears_the_digit_or_the_notes()
	{
		using Session s = new Session();
		int[] board = Screen.Board(s.Start());
		int cell = FirstEmpty(board);
		string digit = s.Do("tap " + cell, Num(Digits(board)[0]), "tap 2_Erase_Btn");
		Assert.Equal(0, Screen.Board(digit)[cell]);
		Assert.Contains("[sound] Erase", digit);

		// The cell is still selected from the step before. Erase removes its two notes in one tap.
		string notes = s.Do("tap 2_Note_Btn", Num(Digits(board)[0]), Num(Digits(board)[1]), "tap 2_Erase_Btn");
		Assert.False(Screen.Notes(notes).ContainsKey(cell));
	}

	[Fact]
	public void Undo_reverts_a_digit_with_the_notes_it_removed_and_a_quick_memo_as_one_move()
	{
		using Session s = new Session();
		int[] board = Screen.Board(s.Start());
		int cell = FirstEmpty(board);
		string memo = s.Do("tap 2_QuickMemo_Btn");
		// Placing the correct digit after a quick memo also removes that digit from its peers'
		// notes, so the notes line changes.
		string placed = s.Do("tap " + cell, "tap 2_Num_" + Sudoku.Solve(board)[cell] + "_Btn");
		Assert.NotEqual(Screen.Value(memo, "notes"), Screen.Value(placed, "notes"));

		// One undo restores both the digit and the notes it removed.
		string undone = s.Do("tap 2_Undo_Btn");
		Assert.Equal(0, Screen.Board(undone)[cell]);
		Assert.Equal(Screen.Value(memo, "notes"), Screen.Value(undone, "notes"));

		// A second undo reverts the quick memo itself, which leaves no notes and the original
		// board.
		string first = s.Do("tap 2_Undo_Btn");
		Assert.Empty(Screen.Notes(first));
		Assert.Equal(board, Screen.Board(first));
	}

	[Fact]
	public void Hint_fills_the_answer_and_offers_the_shop_when_none_are_left()
	{
		using Session s = new Session();
		int[] board = Screen.Board(s.Start());
		int[] answer = Sudoku.Solve(board);
		int[] empty = Enumerable.Range(0, 81).Where(i => board[i] == 0).ToArray();

		string hinted = s.Do("tap " + empty[0], "tap 2_Hint_Btn");
		Assert.Equal(answer[empty[0]], Screen.Board(hinted)[empty[0]]);
		// One hint fills the selected cell with its answer and the count drops from 3 to 2.
		Assert.Equal("2", Screen.Label(hinted, "HintCount"));

		// The first two of these hints spend the last two. The third is tapped at zero, so it
		// fills nothing and asks about the shop instead.
		string none = s.Do("tap " + empty[1], "tap 2_Hint_Btn", "tap " + empty[2], "tap 2_Hint_Btn", "tap " + empty[3], "tap 2_Hint_Btn");
		Assert.Equal("0", Screen.Label(none, "HintCount"));
		Assert.Equal(0, Screen.Board(none)[empty[3]]);
		Assert.Equal("No hints left. Visit the shop?", Screen.Label(none, "Message"));
		Assert.Contains("ShopPopup", Screen.Open(s.Do("tap 5_Btn_Yes")));
	}

	[Fact]
	public void Quick_memo_notes_every_candidate_and_marks_the_unique_notes()
	{
		using Session s = new Session();
		int[] board = Screen.Board(s.Start());
		string memo = s.Do("tap 2_QuickMemo_Btn");
		var notes = Screen.Notes(memo);
		for (int i = 0; i < 81; i++)
			Assert.Equal(board[i] == 0 ? Sudoku.Candidates(board, i) : null, notes.GetValueOrDefault(i));

		// A note is unique when it is the cell's only one, or no other cell of its row, column or box holds it.
		bool Alone(int cell, char note, System.Func<int, bool> line) =>
			!notes.Any(n => n.Key != cell && line(n.Key) && n.Value.Contains(note));
		// A cell counts as unique when it has a single note, or when one of its notes is alone in
		// its row, column or box. For the box, i / 27 is the band and i % 9 / 3 the stack; cell 40
		// is in band 1 and stack 1. The result is sorted to match the printed order.
		int[] unique = notes.Keys.Where(c => notes[c].Length == 1 || notes[c].Any(n =>
			Alone(c, n, i => i / 9 == c / 9) || Alone(c, n, i => i % 9 == c % 9) || Alone(c, n, i => i / 27 == c / 27 && i % 9 / 3 == c % 9 / 3)))
			.OrderBy(c => c).ToArray();
		Assert.Equal(unique.Select(c => c.ToString()), Screen.Items(memo, "unique"));
	}

	[Fact]
	public void Pause_stops_the_timer_and_its_menu_resets_renews_and_exits()
	{
		using Session s = new Session();
		int[] board = Screen.Board(s.Start());
		// Waiting a second before pausing makes the clock show more than 00:00.
		string paused = s.Do("wait 1", "tap 2_Pause_Btn");
		string time = Screen.Label(paused, "Time");
		Assert.NotEqual("00:00", time);
		// The clock holds still while the game is paused.
		Assert.Equal(time, Screen.Label(s.Do("wait 1.5"), "Time"));
		Assert.Equal(new[] { "Game" }, Screen.Open(s.Do("tap 4_Play_Btn")));

		int cell = FirstEmpty(board);
		// Retry, then Reset, puts the starting board back and restarts the clock, which undoes the
		// digit placed just before.
		string reset = s.Do("tap " + cell, Num(Digits(board)[0]), "tap 2_Pause_Btn", "tap 4_Retry_Btn", "tap 5_Btn_Reset");
		Assert.Equal(board, Screen.Board(reset));
		Assert.Equal("00:00", Screen.Label(reset, "Time"));

		// Retry, then New, deals a different puzzle and closes the pause menu.
		string renewed = s.Do("tap 2_Pause_Btn", "tap 4_Retry_Btn", "tap 5_Btn_New");
		Assert.NotEqual(board, Screen.Board(renewed));
		Assert.Equal(new[] { "Game" }, Screen.Open(renewed));

		Assert.Contains("SettingPopup", Screen.Open(s.Do("tap 2_Pause_Btn", "tap 3_Setting_Btn")));
		// The settings popup is closed before Exit returns to the title.
		Assert.Equal(new[] { "Title" }, Screen.Open(s.Do("tap SettingPopup/4_Close_Btn", "tap 4_Exit_Btn")));
	}

	[Fact]
	public void Solving_scores_records_posts_and_shows_the_result()
	{
		using Session s = new Session();
		string result = s.Solve(s.Start());
		Assert.Contains("[sound] Allcorrect", result);
		Assert.Contains("[ads] interstitial shown interstitial", result);
		Assert.Equal(new[] { "Game", "Result" }, Screen.Open(result));

		// Takes only the seconds field of the mm:ss time, so this relies on the scripted solve
		// finishing within its first minute.
		int seconds = int.Parse(Screen.Label(result, "PlayTime").Split(':')[1]);
		// For example, a 3-second solve scores 1000 + 1800 - 3 = 2797. On a fresh profile that is
		// also the best score and the running total.
		int score = 1000 + 1800 - seconds;
		Assert.Contains("[playgames] score " + score + " posted", result);
		Assert.Equal("Beginner", Screen.Label(result, "DifficultyName"));
		Assert.Equal(score.ToString(), Screen.Label(result, "Score"));
		Assert.Equal(score.ToString(), Screen.Label(result, "BestScore"));
		Assert.Equal(score.ToString(), Screen.Label(result, "TotalPoint"));
		Assert.Contains("NewBest", Screen.Items(result, "shown"));
		// The gauge is the score over 5000, printed to three places with a dot decimal; 2797 gives
		// 0.559.
		Assert.Equal((score / 5000f).ToString("0.000", System.Globalization.CultureInfo.InvariantCulture), Screen.Value(result, "slider ExpGauge"));
		Assert.Equal(new string('.', 81), Screen.Marks(result));
	}

	[Fact]
	public void A_game_left_midway_comes_back_with_its_digits_notes_mode_and_time()
	{
		using Session s = new Session();
		int[] board = Screen.Board(s.Start());
		int[] empty = Enumerable.Range(0, 81).Where(i => board[i] == 0).ToArray();
		// Leaves a placed digit, a quick memo, one cell with its notes erased, and a note added
		// after a double tap. The double tap leaves note mode on. A wait lets the clock advance,
		// and a final tap selects a fourth cell.
		string left = s.Do("tap " + empty[0], Num(Digits(board)[0]), "tap 2_QuickMemo_Btn", "tap " + empty[1], "tap 2_Erase_Btn",
			"double " + empty[2], Num(Digits(board)[1]), "wait 1.2", "tap " + empty[3]);
		// Quit lets the process close and save before the new session reads the same prefs file.
		s.Quit();

		using Session again = new Session(s.Prefs);
		string title = again.Do();
		Assert.Equal(new[] { "Title" }, Screen.Open(title));
		// Start on a saved profile resumes the stored game instead of dealing a new one.
		string back = again.Do("tap 1_Start_Btn");
		Assert.Equal(Screen.Board(left), Screen.Board(back));
		Assert.Equal(Screen.Marks(left), Screen.Marks(back));
		Assert.Equal(Screen.Value(left, "notes"), Screen.Value(back, "notes"));
		Assert.Equal(Screen.Value(left, "clash"), Screen.Value(back, "clash"));
		// The resumed clock may be up to a second ahead of the clock seen when leaving.
		Assert.InRange(Seconds(back) - Seconds(left), 0, 1);
		Assert.Contains("NoteMode", Screen.Items(back, "shown"));
	}
}
