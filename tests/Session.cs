using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;

/// <summary>
/// The player in its own process, on its own PlayerPrefs file; each call sends commands and a
/// `show`, and returns what was printed up to the end of that show.
/// </summary>
sealed class Session : IDisposable
{
	readonly Process m_Process;
	public readonly string Prefs;

	public Session(string prefs = null)
	{
		Prefs = prefs ?? NewPrefs();
		ProcessStartInfo info = new ProcessStartInfo("dotnet")
		{
			RedirectStandardInput = true,
			RedirectStandardOutput = true,
			StandardOutputEncoding = Encoding.UTF8,
		};
		info.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "Player.dll"));
		info.Environment["PLAYERPREFS_PATH"] = Prefs;
		m_Process = Process.Start(info);
	}

	public static string NewPrefs()
	{
		return Path.Combine(Path.GetTempPath(), "sudoku-tests", Guid.NewGuid().ToString("N") + ".json");
	}

	public string Do(params string[] commands)
	{
		foreach (string command in commands)
			m_Process.StandardInput.WriteLine(command);
		m_Process.StandardInput.WriteLine("show");
		StringBuilder text = new StringBuilder();
		string line;
		while ((line = m_Process.StandardOutput.ReadLine()) != null)
		{
			text.AppendLine(line);
			if (line.StartsWith("buttons:"))
				break;
		}
		return text.ToString();
	}

	// A new game from the title; the first game's help is closed.
	public string Start()
	{
		string game = Do("tap 1_Start_Btn");
		return Screen.Open(game).Contains("HelpPopup") ? Do("tap HelpPopup/4_Close_Btn") : game;
	}

	// Fills every empty cell with its answer, the last one after the given commands.
	public string Solve(string game, params string[] beforeLast)
	{
		int[] board = Screen.Board(game);
		int[] answer = Sudoku.Solve(board);
		List<string> commands = new List<string>();
		for (int i = 0; i < 81; i++)
		{
			if (board[i] == 0)
				commands.AddRange(new[] { "tap " + i, "tap 2_Num_" + answer[i] + "_Btn" });
		}
		commands.InsertRange(commands.Count - 2, beforeLast);
		return Do(commands.ToArray());
	}

	public string Quit()
	{
		m_Process.StandardInput.WriteLine("quit");
		string rest = m_Process.StandardOutput.ReadToEnd();
		m_Process.WaitForExit();
		return rest;
	}

	public void Dispose()
	{
		if (!m_Process.HasExited)
			m_Process.Kill();
		m_Process.Dispose();
	}
}

/// <summary>
/// Reads what `show` printed.
/// </summary>
static class Screen
{
	static string[] Lines(string text)
	{
		return text.Split('\n').Select(l => l.TrimEnd('\r')).ToArray();
	}

	static string[] Grid(string text, string header)
	{
		string[] lines = Lines(text);
		int at = Array.LastIndexOf(lines, header);
		// Analytics lines printed from another thread may fall between the rows.
		return lines.Skip(at + 1).Where(l => l.Length == 17 && l[1] == ' ').Take(9).SelectMany(l => l.Split(' ')).ToArray();
	}

	public static int[] Board(string text, string name = "Board")
	{
		return Grid(text, "board " + name).Select(c => c == "." ? 0 : int.Parse(c)).ToArray();
	}

	// The highlights of the last board shown.
	public static string Marks(string text)
	{
		return string.Concat(Grid(text, "marks"));
	}

	public static string Value(string text, string key)
	{
		string line = Lines(text).LastOrDefault(l => l.StartsWith(key + ":"));
		return line == null ? null : line.Substring(key.Length + 1).Trim();
	}

	public static string Label(string text, string name)
	{
		return Value(text, "label " + name);
	}

	public static string[] Items(string text, string key)
	{
		return Value(text, key).Split(new[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries);
	}

	public static string[] Open(string text)
	{
		return Items(text, "open");
	}

	// Cell index to its notes, as "135".
	public static Dictionary<int, string> Notes(string text)
	{
		return Items(text, "notes").Select(n => n.Split('=')).ToDictionary(p => int.Parse(p[0]), p => p[1]);
	}
}

static class Sudoku
{
	public static bool Peer(int a, int b)
	{
		return a != b && (a / 9 == b / 9 || a % 9 == b % 9 || (a / 27 == b / 27 && a % 9 / 3 == b % 9 / 3));
	}

	public static string Candidates(int[] board, int cell)
	{
		return string.Concat(Enumerable.Range(1, 9).Where(n => !Enumerable.Range(0, 81).Any(i => Peer(i, cell) && board[i] == n)));
	}

	// The number of solutions, counted up to limit; board keeps the last one found.
	public static int Count(int[] board, int limit)
	{
		int cell = -1;
		string best = null;
		for (int i = 0; i < 81; i++)
		{
			string candidates = board[i] == 0 ? Candidates(board, i) : null;
			if (candidates != null && (best == null || candidates.Length < best.Length))
			{
				cell = i;
				best = candidates;
			}
		}
		if (cell < 0)
			return 1;
		int count = 0;
		foreach (char c in best)
		{
			board[cell] = c - '0';
			count += Count(board, limit - count);
			if (count >= limit)
				return count;
		}
		board[cell] = 0;
		return count;
	}

	public static int[] Solve(int[] board)
	{
		int[] answer = (int[])board.Clone();
		Count(answer, 1);
		return answer;
	}
}
