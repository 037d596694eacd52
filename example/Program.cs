using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// The start: it does the host's part. It lays the scenes out, loads the title, then reads
/// commands, one a line: an object's name presses it, "wait S" runs the game S seconds, "load NAME"
/// loads a scene as a restart of the game would. After each it prints what a player would see.
/// </summary>
public static class Program
{
	private static readonly Type[] Pieces = { typeof(StartSignal), typeof(CableChecker), typeof(Switch), typeof(Antena), typeof(HookControl), typeof(HookMove) };
	private static readonly Type[] Buttons = { typeof(StartGame), typeof(ResetGame), typeof(endingButton), typeof(rightTest), typeof(Arrows), typeof(RestartLevel), typeof(Exit) };

	public static void Main()
	{
		Levels.Register();
		Load("title");
		Show();
		string line;
		while (!Host.HasQuit && (line = Console.ReadLine()) != null)
		{
			string[] words = line.Trim().Split(' ', 2);
			GameObject pressed = GameObject.Find(line.Trim());
			if (words[0] == "wait" && words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
			{
				Host.Run(seconds);
			}
			else if (words[0] == "load" && words.Length == 2)
			{
				Load(words[1]);
			}
			else if (pressed != null)
			{
				Press(pressed);
			}
			else
			{
				Console.WriteLine($"nothing named \"{line.Trim()}\" here");
				continue;
			}
			Show();
		}
	}

	/// <summary>Runs one step, at whose end the scene loads.</summary>
	public static void Load(string level)
	{
		Application.LoadLevel(level);
		Host.Step();
	}

	/// <summary>A press is one step of the host, in which the UI sends OnPressed.</summary>
	public static void Press(GameObject pressed)
	{
		Host.Step(() => pressed.SendMessage("OnPressed", null, SendMessageOptions.DontRequireReceiver));
	}

	private static void Show()
	{
		GameObject[] shown = Host.Objects().ToArray();
		GameObject lifes = GameObject.Find("Lifes");
		string lives = lifes == null ? "" : $" | lives {lifes.GetComponent<lifesControl>().GetLife()}";
		string buttons = string.Join(" ", shown.Where(o => Buttons.Any(t => o.GetComponent(t) != null)).Select(o => o.name));
		Console.WriteLine($"scene {Application.loadedLevelName}{lives} | buttons: {buttons}");
		Console.WriteLine("pieces: " + string.Join(", ", shown.Where(o => Pieces.Any(t => o.GetComponent(t) != null)).Select(Describe)));
	}

	private static string Describe(GameObject piece)
	{
		Vector3 p = piece.transform.position;
		HookControl hook = piece.GetComponent<HookControl>();
		string more = hook != null ? " bar at " + Number(hook.movingPart.localPosition.x)
			: piece.GetComponent<Switch>() != null ? $" turned {Number((piece.transform.eulerAngles.z % 360 + 360) % 360)}" : "";
		return $"{piece.name} ({Number(p.x)}, {Number(p.y)}){more}";
	}

	private static string Number(float value) => value.ToString("0.##", CultureInfo.InvariantCulture);
}
