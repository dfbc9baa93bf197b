// Stand-in for the GUI toolkit the scripts use (SpriteText, UIButton, UIStateToggleBtn, panels,
// scroll lists): no drawing; controls keep their state and the host (example/, tests) taps them.
using System;
using System.Reflection;
using UnityEngine;

public class SpriteText : MonoBehaviour
{
	string text = "";
	bool hidden;
	Color color = new Color(1f, 1f, 1f, 1f);
	float characterSize = 50f;

	public string Text { get { return text; } set { text = value; } }
	public void Hide(bool hide) { hidden = hide; }
	public bool IsHidden() { return hidden; }
	public void SetColor(Color c) { color = c; }
	public void SetCharacterSize(float size) { characterSize = size; }
}

public interface IUIObject
{
}

public delegate void EZValueChangedDelegate(IUIObject obj);

public delegate void EZInputDelegate(ref POINTER_INFO ptr);

public struct POINTER_INFO
{
	public enum INPUT_EVENT { TAP, RELEASE, RELEASE_OFF, MOVE_OFF }

	public INPUT_EVENT evt;
}

public class UIButton : MonoBehaviour, IUIObject
{
	// The scene's wiring: the method a tap calls.
	public MonoBehaviour scriptWithMethodToInvoke;
	public string methodToInvoke;

	EZInputDelegate inputDelegate;
	bool hidden;
	int state;

	public void AddInputDelegate(EZInputDelegate del) { inputDelegate += del; }
	public void Hide(bool hide) { hidden = hide; }
	public bool IsHidden() { return hidden; }
	public void SetState(int s) { state = s; }

	// Host side: a player's tap. The input delegates get the tap, then the wired method is called.
	public void Tap()
	{
		POINTER_INFO ptr = new POINTER_INFO { evt = POINTER_INFO.INPUT_EVENT.TAP };
		if (inputDelegate != null) inputDelegate(ref ptr);
		MethodInfo method = scriptWithMethodToInvoke.GetType().GetMethod(methodToInvoke, Type.EmptyTypes);
		Host.Run(() => method.Invoke(scriptWithMethodToInvoke, null));
	}
}

public class UIStateToggleBtn : MonoBehaviour, IUIObject
{
	// Given by the scene; the weapon buttons use these.
	public string[] states = { "Available", "Active", "Disabled" };
	public bool controlIsEnabled = true;

	int state;
	bool hidden;
	EZValueChangedDelegate valueChanged;

	public string StateName { get { return states[state]; } }

	public void AddValueChangedDelegate(EZValueChangedDelegate del) { valueChanged += del; }
	public void Hide(bool hide) { hidden = hide; }
	public bool IsHidden() { return hidden; }
	public void SetState(int s) { state = s; }
	public void SetToggleState(int s) { state = s; }
	public void SetToggleState(string name) { state = Array.IndexOf(states, name); }

	// Host side: a player's tap turns Available into Active and back, then calls the delegates;
	// a disabled control takes no taps.
	public void Tap()
	{
		if (!controlIsEnabled) return;
		if (StateName == "Available") SetToggleState("Active");
		else if (StateName == "Active") SetToggleState("Available");
		if (valueChanged != null) Host.Run(() => valueChanged(this));
	}
}

public class UIPanelBase : MonoBehaviour
{
}

// Panels by name (the panels are its scene's UIPanelBase objects).
public class UIPanelManager : MonoBehaviour
{
	public UIPanelBase[] panels = new UIPanelBase[0];
	UIPanelBase current;

	public UIPanelBase CurrentPanel { get { return current; } }

	public void BringIn(string panelName) { current = Array.Find(panels, p => p.name == panelName); }
	public void Dismiss() { current = null; }
	public void DismissImmediate() { current = null; }
}

public class UIBistateInteractivePanel : MonoBehaviour
{
	const float transitionTime = 0.3f;

	bool broughtIn;
	float transition;

	public bool IsShowing { get { return broughtIn; } }
	public bool IsTransitioning { get { return transition > 0f; } }

	public void BringIn()
	{
		broughtIn = true;
		transition = transitionTime;
	}

	public void Dismiss()
	{
		broughtIn = false;
		transition = transitionTime;
	}

	void Update()
	{
		transition -= Time.deltaTime;
	}
}

public interface IUIListObject
{
	int Index { get; }
}

public class UIScrollList : MonoBehaviour
{
	class ListItem : IUIListObject
	{
		public int Index { get; set; }
	}

	ListItem snapped = new ListItem();

	public IUIListObject SnappedItem { get { return snapped; } }

	/// <summary>
	/// scrollTime is ignored and the item counts as snapped at once; the toolkit scrolls to it over
	/// that time.
	/// </summary>
	public void ScrollToItem(int index, float scrollTime) { snapped = new ListItem { Index = index }; }
}
