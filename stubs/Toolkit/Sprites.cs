// Stand-in for the sprite toolkit the scripts use (SpriteBase, PackedSprite, SuperSprite, UVAnimation):
// no drawing; a sprite keeps the animations its scene gives it and plays them with game time.
using System;
using UnityEngine;

public class UVAnimation : ICloneable
{
	public enum ANIM_END_ACTION { Do_Nothing, Revert_To_Static }

	public string name;
	public int index;
	public float length;
	public bool loop;
	public ANIM_END_ACTION onAnimEnd;

	public UVAnimation(string name, int index, float length, bool loop)
	{
		this.name = name;
		this.index = index;
		this.length = length;
		this.loop = loop;
	}

	public object Clone() { return MemberwiseClone(); }
}

public class SpriteBase : MonoBehaviour
{
	public delegate void AnimCompleteDelegate(SpriteBase sprite);

	// Given by the scene.
	public UVAnimation[] animations = new UVAnimation[0];

	UVAnimation current;
	float animTime;
	bool playing;
	bool paused;
	bool hidden;
	AnimCompleteDelegate animComplete;

	Color color = new Color(1f, 1f, 1f, 1f);

	public int CurAnimIndex { get { return current == null ? -1 : current.index; } }

	public UVAnimation GetCurAnim() { return current; }

	public UVAnimation GetAnim(string name) { return Array.Find(animations, a => a.name == name); }

	public void PlayAnim(int index) { Play(Array.Find(animations, a => a.index == index), index.ToString()); }
	public void PlayAnim(string name) { Play(GetAnim(name), name); }

	// Starts the animation unless it is the one playing.
	public void DoAnim(int index)
	{
		if (!playing || CurAnimIndex != index) PlayAnim(index);
	}

	public void DoAnim(string name)
	{
		if (!playing || current == null || current.name != name) PlayAnim(name);
	}

	void Play(UVAnimation anim, string which)
	{
		if (anim == null) throw new ArgumentException(this.name + " has no animation " + which);
		current = anim;
		animTime = 0f;
		playing = true;
		paused = false;
	}

	public bool IsAnimating() { return playing && !paused; }
	public void PauseAnim() { paused = true; }
	public void UnpauseAnim() { paused = false; }

	public void StopAnim()
	{
		playing = false;
		animTime = 0f;
	}

	public void SetAnimCompleteDelegate(AnimCompleteDelegate del) { animComplete = del; }

	/// <summary>
	/// In this stub, hiding and colour are only stored and nothing is drawn; the toolkit's own
	/// sprites hide or tint their mesh.
	/// </summary>
	public void Hide(bool hide) { hidden = hide; }
	public bool IsHidden() { return hidden; }
	public void SetColor(Color c) { color = c; }

	// A non-looping animation ends after its length: it stops and calls the anim-complete delegate.
	void Update()
	{
		if (!playing || paused) return;
		animTime += Time.deltaTime;
		if (current.loop || animTime < current.length) return;
		playing = false;
		if (animComplete != null) animComplete(this);
	}
}

public class PackedSprite : SpriteBase
{
	public float width;
	public float height;

	public void SetSize(float width, float height)
	{
		this.width = width;
		this.height = height;
	}
}

public class SuperSprite : SpriteBase
{
	public new delegate void AnimCompleteDelegate(SuperSprite sprite);

	public void SetAnimCompleteDelegate(AnimCompleteDelegate del)
	{
		base.SetAnimCompleteDelegate(new SpriteBase.AnimCompleteDelegate(sprite => del(this)));
	}
}
