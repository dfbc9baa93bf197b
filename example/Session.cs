// The start's command side: one game from "Main Menu", driven a command at a time, as a player
// would (taps on the buttons the scenes wire, toggles, scrolls, touches, the back key), and the
// screen shown as text.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

public class Session
{
	/// <summary>
	/// At 30 frames per second, Wait(1) runs 30 frames, while Wait(0.01) rounds 0.3 down to 0 and
	/// runs none.
	/// </summary>
	public const float FrameTime = 1f / 30f;

	public Session(int seed)
	{
		// The host is reset with the seed before the scenes are registered and the main menu is
		// loaded.
		Host.Reset(seed);
		Scenes.Register();
		Host.Load("Main Menu");
	}

	public void Wait(float seconds)
	{
		// The loop stops early once the host has quit.
		for (int i = (int)Math.Round(seconds / FrameTime); i > 0 && !Host.HasQuit; i--) Host.Frame(FrameTime);
	}

	// A tap on an on-screen button wired to the handler (taps take no time: wait lets time pass).
	public void Press(string handler)
	{
		// If several visible buttons call the same handler, the first one in Host.Objects order is
		// tapped.
		UIButton button = All<UIButton>().FirstOrDefault(b => b.methodToInvoke == handler && !b.IsHidden() && Visible(b));
		if (button == null) throw new ArgumentException("no button on screen calls " + handler);
		button.Tap();
	}

	public void Toggle(string name)
	{
		// Toggle buttons are matched by object name, not by handler.
		UIStateToggleBtn button = All<UIStateToggleBtn>().FirstOrDefault(b => b.name == name && !b.IsHidden() && Visible(b));
		if (button == null) throw new ArgumentException("no toggle button " + name + " on screen");
		button.Tap();
	}

	public void Scroll(string list, int index)
	{
		UIScrollList scrollList = All<UIScrollList>().FirstOrDefault(l => l.name == list && Visible(l));
		if (scrollList == null) throw new ArgumentException("no scroll list " + list + " on screen");
		scrollList.ScrollToItem(index, 0.1f);
	}

	public void Touch(TouchPhase phase, float x, float y)
	{
		// Each touch sets one phase and then runs exactly one frame.
		Input.SetTouch(phase, new Vector2(x, y));
		Host.Frame(FrameTime);
	}

	// A finger put down, moved in steps over frames, lifted.
	public void Swipe(float x1, float y1, float x2, float y2)
	{
		Touch(TouchPhase.Began, x1, y1);
		// The swipe takes one step per started 80 units, with at least one. For example, from 0,0
		// to 200,0 the length is 200, giving 3 steps at x 66.7, 133.3 and 200, or 5 frames in all.
		int steps = Math.Max(1, (int)Math.Ceiling(Math.Sqrt((x2 - x1) * (x2 - x1) + (y2 - y1) * (y2 - y1)) / 80.0));
		for (int i = 1; i <= steps; i++) Touch(TouchPhase.Moved, x1 + (x2 - x1) * i / steps, y1 + (y2 - y1) * i / steps);
		Touch(TouchPhase.Ended, x2, y2);
	}

	public void BackKey()
	{
		Input.SetKey(KeyCode.Escape);
		Host.Frame(FrameTime);
	}

	public string Execute(string line)
	{
		// The line is split on whitespace. Blank lines and lines starting with # return null.
		string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0 || words[0].StartsWith("#")) return null;
		// The key joins the command with its argument count, so "swipe 0 0 200 0" becomes
		// "swipe/4" and a wrong count falls through to the exception.
		switch (words[0] + "/" + (words.Length - 1))
		{
			case "wait/1": Wait(Number(words[1])); return null;
			case "press/1": Press(words[1]); return null;
			case "toggle/1": Toggle(words[1]); return null;
			case "scroll/2": Scroll(words[1], (int)Number(words[2])); return null;
			case "touch/3": Touch((TouchPhase)Enum.Parse(typeof(TouchPhase), words[1], true), Number(words[2]), Number(words[3])); return null;
			case "swipe/4": Swipe(Number(words[1]), Number(words[2]), Number(words[3]), Number(words[4])); return null;
			case "key/1":
				// Any key other than escape breaks out of the switch and is reported as an unknown
				// command.
				if (words[1] != "escape") break;
				BackKey();
				return null;
			case "show/0": return Show();
		}
		throw new ArgumentException("unknown command: " + line);
	}

	static float Number(string word)
	{
		// The invariant culture makes "0.5" parse the same way under every locale.
		return float.Parse(word, CultureInfo.InvariantCulture);
	}

	static IEnumerable<T> All<T>() where T : Component
	{
		return Host.Objects.Select(o => o.GetComponent<T>()).Where(c => c != null);
	}

	static Camera MainCamera
	{
		// If no camera is named mainCamera, the first camera is used; First throws when there are
		// no cameras at all.
		get { return All<Camera>().FirstOrDefault(c => c.name == "mainCamera") ?? All<Camera>().First(); }
	}

	// On screen: active, on a panel that is in, and inside the view of the camera that shows it
	// (the one it hangs under, else the main camera).
	static bool Visible(Component c)
	{
		if (!c.gameObject.active) return false;
		Camera view = null;
		UIPanelManager manager = All<UIPanelManager>().FirstOrDefault();
		for (Transform t = c.transform; t != null; t = t.parent)
		{
			UIPanelBase panel = t.GetComponent<UIPanelBase>();
			UIBistateInteractivePanel bistate = t.GetComponent<UIBistateInteractivePanel>();
			if (panel != null && manager.CurrentPanel != panel) return false;
			if (bistate != null && !bistate.IsShowing) return false;
			// The first camera met while walking up the parents is the nearest one. For example,
			// an object under an outside level root is judged by the background camera.
			if (view == null) view = t.GetComponent<Camera>();
		}
		if (view == null) view = MainCamera;
		// An inactive camera hides everything it shows. The screen bounds include their edges.
		return view.gameObject.active && OnScreen(view.WorldToScreenPoint(c.transform.position));
	}

	static bool OnScreen(Vector3 p)
	{
		return p.x >= 0 && p.x <= Screen.width && p.y >= 0 && p.y <= Screen.height;
	}

	static readonly string[] Enemies = { "Zombie", "Granny", "Doggy", "TransformedDoggy", "Cat", "Trolley" };

	public string Show()
	{
		StringBuilder screen = new StringBuilder("scene: " + Host.SceneName + "\n");
		UIPanelManager manager = All<UIPanelManager>().FirstOrDefault();
		if (manager != null) screen.Append("panel: " + (manager.CurrentPanel == null ? "-" : manager.CurrentPanel.name) + "\n");
		foreach (UIBistateInteractivePanel p in All<UIBistateInteractivePanel>().Where(p => p.IsShowing && Visible(p)))
		{
			screen.Append("panel in: " + p.name + "\n");
		}
		foreach (SpriteText t in All<SpriteText>().Where(t => !t.IsHidden() && t.Text != "" && Visible(t)))
		{
			screen.Append("text " + t.name.Replace("(Clone)", "") + ": " + t.Text + "\n");
		}
		foreach (UIStateToggleBtn b in All<UIStateToggleBtn>().Where(b => !b.IsHidden() && Visible(b)))
		{
			screen.Append("toggle " + b.name + ": " + b.StateName + (b.controlIsEnabled ? "" : " (disabled)") + "\n");
		}
		foreach (ComboWordController w in All<ComboWordController>().Where(w => Visible(w)))
		{
			screen.Append("word: " + w.name.Replace("(Clone)", "") + "\n");
		}
		Camera main = MainCamera;
		foreach (GameObject o in Host.Objects.Where(o => o.active && Enemies.Contains(o.tag)))
		{
			// Enemies are always placed with the main camera, and their positions are truncated to
			// whole pixels.
			Vector3 p = main.WorldToScreenPoint(o.transform.position);
			if (OnScreen(p)) screen.Append(o.tag.ToLowerInvariant() + " " + o.name.Replace("(Clone)", "") + " at " + (int)p.x + " " + (int)p.y + "\n");
		}
		return screen.ToString();
	}
}
