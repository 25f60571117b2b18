// The host's loop: reads commands from standard input, one a line, each followed by one frame.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using jalriNor.UI;

public static class Program
{
	/// <summary>
	/// Builds the scene once, then runs one command per input line until input ends. A command that
	/// throws prints only its message, and the loop carries on with the same scene.
	/// </summary>
	public static void Main()
	{
		Scene.Build();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			try
			{
				Run(line);
			}
			catch (Exception e)
			{
				Console.WriteLine("error: " + e.Message);
			}
		}
	}

	public static void Run(string line)
	{
		string[] words = line.Trim().Split(' ');
		string arg = words.Length > 1 ? words[1] : "";
		switch (words[0])
		{
			case "show":
				AbsUI ui = Array.Find(MainUi.Instance.screens, s => s.name == arg);
				if (ui == null)
				{
					Console.WriteLine("no screen " + arg);
					return;
				}
				MainUi.Instance.Show(ui);
				break;
			case "click":
				Send(arg, "OnClick", null);
				break;
			case "down":
				// down Y [FINGER]: x is always 0, and the finger index comes from the third word,
				// or 0 when that word is absent.
				Send("stage_grid", "OnFingerDown", new FingerDownEvent { Finger = Finger(words, 2), Position = new Vector2(0, float.Parse(arg)) });
				break;
			case "drag":
				Send("stage_grid", "OnDrag", new DragGesture { Position = new Vector2(0, float.Parse(arg)) });
				break;
			case "up":
				// For up, the finger is the second word, so up 1 lifts finger 1 and a bare up
				// lifts finger 0.
				Send("stage_grid", "OnFingerUp", new FingerUpEvent { Finger = Finger(words, 1) });
				break;
			case "swipe":
				// Any direction word other than up swipes down, and the velocity in the third word
				// is required.
				FingerGestures.SwipeDirection direction = arg == "up" ? FingerGestures.SwipeDirection.Up : FingerGestures.SwipeDirection.Down;
				Send("stage_grid", "OnSwipe", new SwipeGesture { Direction = direction, Velocity = float.Parse(words[2]) });
				break;
			case "text":
				// Substring(4) drops the word text from the trimmed line, so text hello world sets
				// "hello world" with its inner space kept.
				GameObject.Find("scroll_label").GetComponent<ScrollLabel>().SetText(line.Trim().Substring(4).Trim());
				break;
			case "wait":
				// One frame less: the frame after every command is the last.
				for (int i = 1; i < float.Parse(arg) / Time.deltaTime; i ++)
				{
					// With deltaTime at 1/30, wait 1 runs this for i = 1 to 29, and the closing
					// frame below makes 30 frames, one second.
					Engine.Frame();
				}
				break;
			case "look":
				Look(GameObject.Find(arg == "" ? "UI Root" : arg), "");
				break;
			default:
				Console.WriteLine("unknown command: " + line);
				return;
		}
		// Each handled command ends with one frame so that Start, Update and coroutines react to
		// it; unknown commands and a show of an unknown screen return before it.
		Engine.Frame();
	}

	static void Send(string name, string message, object value)
	{
		GameObject target = GameObject.Find(name);
		if (target == null)
		{
			Console.WriteLine("no active " + name);
			return;
		}
		target.SendMessage(message, value);
	}

	static FingerGestures.Finger Finger(string[] words, int at)
	{
		// A missing word gives finger 0, and a word that is not a number throws.
		return new FingerGestures.Finger { Index = words.Length > at ? int.Parse(words[at]) : 0 };
	}

	// Prints the active objects under the object, one a line, with their widgets' public fields.
	static void Look(GameObject gameObject, string indent)
	{
		if (gameObject == null || !gameObject.activeInHierarchy)
		{
			return;
		}
		string line = indent + gameObject.name;
		if (!gameObject.transform.localPosition.Equals(default(Vector3)))
		{
			line += " position=" + gameObject.transform.localPosition;
		}
		// Only behaviours whose type comes from UILabel's assembly are listed, each with the
		// public fields its own class declares, and marked hidden when disabled.
		foreach (Behaviour widget in gameObject.GetComponents<Behaviour>().Where(c => c.GetType().Assembly == typeof(UILabel).Assembly))
		{
			FieldInfo[] fields = widget.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
			line += " " + widget.GetType().Name + "(" + (widget.enabled ? "" : "hidden ") + string.Join(" ", fields.Select(f => f.Name + "=" + f.GetValue(widget))) + ")";
		}
		Console.WriteLine(line);
		foreach (Transform child in gameObject.transform.children)
		{
			Look(child.gameObject, indent + "  ");
		}
	}
}
