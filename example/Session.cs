// Unity's part for a run: starts a scene of the build list and carries out typed commands on the
// stand-in engine's frames. What a command's frames print comes out in order, each line once with
// its count, as Unity's console collapses it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Session sends EngineHost's output through Write, which counts repeated lines. Flush then prints
/// each line once. Output is set before the scene loads so that anything printed during loading is
/// collected too.
/// </summary>
public class Session
{
	readonly TextWriter output;
	readonly List<string> lines = new List<string>();
	readonly Dictionary<string, int> counts = new Dictionary<string, int>();

	public Session(TextWriter output, string scene, string prefsFile)
	{
		this.output = output;
		EngineHost.Output = Write;
		EngineHost.PrefsFile = prefsFile;
		EngineHost.Reset();
		Scenes.Register();
		EngineHost.LoadScene(scene);
	}

	public bool Ended
	{
		get { return EngineHost.QuitRequested; }
	}

	/// <summary>
	/// A line is appended to the list only the first time it appears; repeats only raise its count.
	/// Example: "a", "b", "a" flushes as "a (x2)" then "b".
	/// </summary>
	void Write(string line)
	{
		if (counts.ContainsKey(line))
			counts[line]++;
		else
		{
			counts[line] = 1;
			lines.Add(line);
		}
	}

	/// <summary>
	/// Both collections are cleared, so each command's lines are counted apart from the next.
	/// </summary>
	public void Flush()
	{
		foreach (string line in lines)
			output.WriteLine(counts[line] > 1 ? line + " (x" + counts[line] + ")" : line);
		lines.Clear();
		counts.Clear();
	}

	static float Number(string text)
	{
		return float.Parse(text, CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// Words are split on spaces. A missing word throws, and Main's loop reports it. A wait runs
	/// its seconds divided by FrameStep as frames, rounded, with at least one, so "wait 0" still
	/// runs a frame. For axis, "axis Mouse X 5" names "Mouse X", and the last word is always the
	/// value. The listing commands flush first so that pending lines print before the listing.
	/// </summary>
	public void Run(string line)
	{
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0 || w[0].StartsWith("#"))
			return;
		switch (w[0])
		{
			case "wait":
				for (int frames = Math.Max(1, (int)Math.Round(Number(w[1]) / EngineHost.FrameStep)); frames > 0 && !Ended; frames--)
					EngineHost.Frame();
				break;
			case "key":
				EngineHost.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), w[1], true));
				break;
			case "axis":
				EngineHost.SetAxis(w[1] + (w.Length > 3 ? " " + w[2] : ""), Number(w[w.Length - 1]));
				break;
			case "touch":
				EngineHost.Touch(new Vector2(Number(w[1]), Number(w[2])), w.Length > 3 ? Number(w[3]) : 0f);
				break;
			case "click":
				EngineHost.Click(new Vector2(Number(w[1]), Number(w[2])));
				break;
			case "platform":
				Application.platform = (RuntimePlatform)Enum.Parse(typeof(RuntimePlatform), w[1], true);
				break;
			case "pause":
				EngineHost.Pause();
				break;
			case "send":
				GameObject.Find(w[1]).SendMessage(w[2]);
				break;
			case "set":
				Set(w[1], w[2], w[3], string.Join(" ", w.Skip(4)));
				break;
			case "screen":
				Flush();
				foreach (EngineHost.GuiDraw draw in EngineHost.LastScreen)
					output.WriteLine(draw);
				break;
			case "objects":
				Flush();
				foreach (GameObject g in EngineHost.ActiveObjects())
					output.WriteLine(Describe(g));
				break;
			case "prefs":
				Flush();
				foreach (var pair in PlayerPrefs.All)
					output.WriteLine(pair.Key + " = " + pair.Value);
				break;
			default:
				output.WriteLine("unknown command: " + w[0]);
				break;
		}
		Flush();
	}

	/// <summary>
	/// The yaw is rounded to whole degrees. Only the clips that are playing are listed.
	/// </summary>
	static string Describe(GameObject g)
	{
		string text = g.name + " [" + g.tag + "] " + g.transform.position + " yaw " + g.transform.eulerAngles.y.ToString("F0", CultureInfo.InvariantCulture);
		if (g.animation != null)
			text += " plays " + string.Join(",", g.animation.Cast<AnimationState>().Where(s => g.animation.IsPlaying(s.name)).Select(s => s.name));
		Animator animator = g.GetComponent<Animator>();
		if (animator != null && animator.GetBool("Destroy"))
			text += " Destroy";
		return text;
	}

	// Sets a public field as Unity's inspector does.
	static void Set(string objectName, string componentName, string fieldName, string value)
	{
		// The component type is looked up in the game assembly first, then in UnityEngine. Enum
		// values are parsed by name, and others are converted with invariant culture. The value
		// may contain spaces.
		Component component = GameObject.Find(objectName).GetComponent(Type.GetType(componentName + ", Assembly-CSharp") ?? Type.GetType("UnityEngine." + componentName + ", UnityEngine"));
		FieldInfo field = component.GetType().GetField(fieldName);
		field.SetValue(component, field.FieldType.IsEnum ? Enum.Parse(field.FieldType, value) : Convert.ChangeType(value, field.FieldType, CultureInfo.InvariantCulture));
	}
}
