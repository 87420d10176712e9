// The host's part of the Unity player: loads Splash, runs frames and reads typed commands from
// standard input until `quit` or the end of input.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using UnityEngine;

public static class Program
{
	/// <summary>
	/// Seconds each simulated frame advances. The `wait` command also sleeps this long in real time
	/// per frame, which is 50 ms at 0.05.
	/// </summary>
	const float FrameTime = 0.05f;

	public static void Main(string[] args)
	{
		Console.OutputEncoding = Encoding.UTF8;
		Scenes.Register();
		EngineHost.LoadScene("Splash");
		// Runs frames before the first command is read, so the loaded scene starts and its tweens
		// finish before any input.
		Settle();

		string line;
		// The condition is checked before each read. A command that makes EngineHost.QuitRequested
		// true ends the loop without reading another line, and end of input ends it too.
		while (!EngineHost.QuitRequested && (line = Console.ReadLine()) != null)
		{
			line = line.Trim();
			if (line.Length == 0)
				continue;
			// Echoes the trimmed command, so the transcript shows each input ahead of the output
			// it causes.
			Console.WriteLine("> " + line);
			if (line == "quit")
				break;
			Run(line);
			Settle();
		}
		// Sends the pause signal before the quit signal. GameManager.OnApplicationPause saves play
		// data when it is paused in any state other than NONE.
		EngineHost.ApplicationPause(true);
		EngineHost.ApplicationQuit();
	}

	static void Run(string line)
	{
		// Splits only at the first space, so the argument may itself contain spaces. For example,
		// "tap  Board/5" gives the command "tap" and, after trimming, the argument "Board/5".
		string[] parts = line.Split(' ', 2);
		string arg = parts.Length > 1 ? parts[1].Trim() : "";
		GameObject target;
		switch (parts[0])
		{
			case "tap":
				if ((target = Find(arg)) == null)
					return;
				// Press down, press up, then click: the messages a single touch produces. A target
				// that Find rejects receives none of them.
				target.SendMessage("OnPress", true);
				target.SendMessage("OnPress", false);
				target.SendMessage("OnClick");
				break;
			case "double":
				if ((target = Find(arg)) != null)
					target.SendMessage("OnDoubleClick");
				break;
			case "drag":
				if ((target = Find(arg)) != null)
					target.SendMessage("OnDragOver");
				break;
			case "back":
				// Runs one frame right after the key goes down, so GameManager.Update sees
				// Input.GetKeyDown(KeyCode.Escape) during that frame.
				EngineHost.KeyDown(KeyCode.Escape);
				EngineHost.Frame(FrameTime);
				break;
			case "wait":
				float seconds;
				// The invariant culture makes "0.5" parse the same under any machine locale.
				// Negative or unparsable values are rejected before any frame runs.
				if (!float.TryParse(arg, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out seconds) || seconds < 0f)
				{
					Console.WriteLine("error: wait takes seconds");
					return;
				}
				// Runs about seconds / FrameTime frames: "wait 1" gives roughly 20 frames, and
				// "wait 0" gives none. Each frame also sleeps, so code that reads real time sees
				// time pass along with the frames.
				for (float t = 0f; t < seconds; t += FrameTime)
				{
					Thread.Sleep((int)(FrameTime * 1000));
					EngineHost.Frame(FrameTime);
				}
				break;
			case "show":
				Show();
				break;
			default:
				Console.WriteLine("error: unknown command " + parts[0]);
				break;
		}
	}

	static string PathOf(GameObject go)
	{
		Transform parent = go.transform.parent;
		// Builds the path from the root down, for example UI/Game/Board/40 for cell 40 of the game
		// board.
		return parent == null ? go.name : PathOf(parent.gameObject) + "/" + go.name;
	}

	// The active object named NAME, or whose path ends in NAME.
	static GameObject Find(string name)
	{
		// FindObjectsOfType returns only active objects, so hidden panels never match. A name
		// matches either exactly or as a suffix after a slash. "40" matches only the game board's
		// cell, because the help board's cells are named Help_40.
		List<GameObject> found = UnityEngine.Object.FindObjectsOfType<GameObject>()
			.Where(go => go.name == name || PathOf(go).EndsWith("/" + name)).ToList();
		// Exactly one match is needed, and it must also pass Reachable. Otherwise the result is
		// null and nothing is sent.
		if (found.Count == 1)
		{
			if (Reachable(found[0]))
				return found[0];
			Console.WriteLine(name + " is covered");
			return null;
		}
		if (found.Count == 0)
			Console.WriteLine("error: nothing named " + name + " on screen");
		else
			Console.WriteLine("error: " + name + " is ambiguous: " + string.Join(", ", found.Select(PathOf)));
		return null;
	}

	// Only the top-most open panel takes touches, and an active cover takes those of what it lies over.
	static bool Reachable(GameObject go)
	{
		// The last active entry of Scenes.Panels counts as the top panel, so the order of
		// registration is the stacking order. If no panel is open, top is null and every object
		// counts as in the top panel.
		GameObject top = Scenes.Panels.LastOrDefault(panel => panel.activeInHierarchy);
		bool inTop = top == null;
		// Walks from the object up to the root. An active cover on the object or on any ancestor
		// blocks it, and one of those objects must be the top panel.
		for (Transform t = go.transform; t != null; t = t.parent)
		{
			GameObject cover;
			if (Scenes.Covers.TryGetValue(t.gameObject, out cover) && cover.activeInHierarchy)
				return false;
			inTop |= t.gameObject == top;
		}
		return inTop;
	}

	/// <summary>
	/// Looping clips, such as the mascots' four, never hold this up. Only enabled tweens and clips
	/// that play a set number of times keep the scene unsettled.
	/// </summary>
	static bool Settled()
	{
		foreach (UITweener tween in UnityEngine.Object.FindObjectsOfType<UITweener>())
		{
			if (tween.enabled)
				return false;
		}
		foreach (Animation ani in UnityEngine.Object.FindObjectsOfType<Animation>())
		{
			if (ani.isPlaying && ani.playingClip.wrapMode != WrapMode.Loop)
				return false;
		}
		return true;
	}

	// Runs frames until tweens and animations have settled.
	static void Settle()
	{
		// Runs at least 2 frames, then keeps going while anything is still moving, up to 1200
		// frames in all (60 simulated seconds).
		for (int i = 0; i < 2 || (!Settled() && i < 1200); i++)
			EngineHost.Frame(FrameTime);
	}

	static void Show()
	{
		foreach (Blocks[] board in Scenes.Boards)
		{
			// Skips a board whose first cell is inactive, such as the help board while HelpPopup
			// is closed.
			if (!board[0].gameObject.activeInHierarchy)
				continue;
			Console.WriteLine("board " + board[0].transform.parent.name);
			StringBuilder marks = new StringBuilder();
			List<string> clash = new List<string>();
			List<string> notes = new List<string>();
			List<string> unique = new List<string>();
			for (int i = 0; i < board.Length; i++)
			{
				Blocks block = board[i];
				Console.Write(block.labNumber.gameObject.activeSelf ? block.labNumber.text : ".");
				marks.Append(Highlight(block));
				// Cell i sits at row i/9 and column i%9, so a space follows columns 0 to 7 and a
				// line break follows column 8.
				if (i % 9 < 8)
				{
					Console.Write(" ");
					marks.Append(" ");
				}
				else
				{
					Console.WriteLine();
					marks.AppendLine();
				}
				if (block.goDuplicate.activeSelf)
					clash.Add(i.ToString());
				if (block.goUniqueNote.activeSelf)
					unique.Add(i.ToString());
				// Note objects are named Note_1 to Note_9, so Substring(5) keeps just the digit.
				// Cell 3 with notes 2 and 7 prints "3=27".
				string cellNotes = string.Concat(block.goNotes.Where(n => n.activeSelf).Select(n => n.name.Substring(5)));
				if (cellNotes.Length > 0)
					notes.Add(i + "=" + cellNotes);
			}
			Console.Write("marks\n" + marks);
			Console.WriteLine("clash: " + string.Join(" ", clash));
			Console.WriteLine("notes: " + string.Join(" ", notes));
			Console.WriteLine("unique: " + string.Join(" ", unique));
		}

		foreach (UILabel label in UnityEngine.Object.FindObjectsOfType<UILabel>())
		{
			// Leaves out labels whose parent is a cell, such as each cell's Number label, which
			// the grid above already prints.
			if (label.transform.parent == null || label.transform.parent.GetComponent<Blocks>() == null)
				Console.WriteLine("label " + label.name + ": " + label.text);
		}
		foreach (UISprite sprite in UnityEngine.Object.FindObjectsOfType<UISprite>())
		{
			if (sprite.spriteName != null)
				Console.WriteLine("sprite " + sprite.name + ": " + sprite.spriteName);
		}
		foreach (UISlider slider in UnityEngine.Object.FindObjectsOfType<UISlider>())
			Console.WriteLine("slider " + slider.name + ": " + slider.value.ToString("0.000", System.Globalization.CultureInfo.InvariantCulture));

		Console.WriteLine("open: " + string.Join(", ", Scenes.Panels.Where(go => go.activeInHierarchy).Select(go => go.name)));
		Console.WriteLine("shown: " + string.Join(", ", Scenes.Marks.Where(go => go.activeInHierarchy).Select(go => go.name)));
		// Lists only the buttons that Reachable allows, the same test that tap uses, so the list
		// shows what can be tapped right now.
		Console.WriteLine("buttons: " + string.Join(", ", UnityEngine.Object.FindObjectsOfType<UIButton>().Where(b => Reachable(b.gameObject)).Select(b => b.name)));
	}

	// S selected, F its row, column or box, = the same digit, H a help line, X the help cross.
	static char Highlight(Blocks block)
	{
		// A hidden background prints '.'. Otherwise the colour must equal a palette colour from
		// Scenes exactly, or it prints '?'.
		if (!block.sprBg.gameObject.activeSelf)
			return '.';
		Color c = block.sprBg.color;
		if (c.Equals(Scenes.Selected))
			return 'S';
		if (c.Equals(Scenes.Focus))
			return 'F';
		if (c.Equals(Scenes.SameNumber))
			return '=';
		if (c.Equals(Scenes.HelpLine))
			return 'H';
		if (c.Equals(Scenes.HelpCross))
			return 'X';
		return '?';
	}
}
