// Helpers that build the scenes' objects in code: objects, sprites with their animations,
// colliders, wired buttons, prefabs, and the filling of a script's plain fields.
using System;
using System.Reflection;
using UnityEngine;

static class SceneTools
{
	public static GameObject Obj(string name, Transform parent, float x, float y, float z)
	{
		GameObject o = new GameObject(name);
		o.transform.parent = parent;
		o.transform.localPosition = new Vector3(x, y, z);
		return o;
	}

	public static GameObject Obj(string name, Transform parent)
	{
		return Obj(name, parent, 0f, 0f, 0f);
	}

	public static T Child<T>(Transform parent, string name, float x, float y) where T : Component, new()
	{
		return Obj(name, parent, x, y, 0f).AddComponent<T>();
	}

	public static T Child<T>(Transform parent, string name) where T : Component, new()
	{
		return Child<T>(parent, name, 0f, 0f);
	}

	public static UVAnimation Anim(string name, int index, float length, bool loop)
	{
		return new UVAnimation(name, index, length, loop);
	}

	public static T Sprite<T>(GameObject o, params UVAnimation[] animations) where T : SpriteBase, new()
	{
		T sprite = o.AddComponent<T>();
		sprite.animations = animations;
		return sprite;
	}

	public static PackedSprite Sprite(GameObject o, params UVAnimation[] animations)
	{
		return Sprite<PackedSprite>(o, animations);
	}

	// A box in the play area: the depth is left wide, as the scripts keep z near y.
	public static BoxCollider Box(GameObject o, float width, float height, float x, float y)
	{
		BoxCollider box = o.AddComponent<BoxCollider>();
		box.size = new Vector3(width, height, 4000f);
		box.center = new Vector3(x, y, 0f);
		return box;
	}

	public static BoxCollider Box(GameObject o, float width, float height)
	{
		return Box(o, width, height, 0f, 0f);
	}

	public static UIButton Button(Transform parent, MonoBehaviour target, string method, float x, float y)
	{
		UIButton button = Child<UIButton>(parent, method, x, y);
		button.scriptWithMethodToInvoke = target;
		button.methodToInvoke = method;
		return button;
	}

	public static void Buttons(Transform parent, MonoBehaviour target, params string[] methods)
	{
		foreach (string method in methods) Button(parent, target, method, 0f, 0f);
	}

	public static SpriteText Text(Transform parent, string name, string text, float x, float y)
	{
		SpriteText label = Child<SpriteText>(parent, name, x, y);
		label.Text = text;
		return label;
	}

	public static GameObject Prefab(GameObject template)
	{
		return Host.Prefab(template);
	}

	// Fills each public field of the script that is still empty and holds a sprite, text, sound
	// or button with a fresh object named after the field, under the given parent.
	public static void Fill(MonoBehaviour script, Transform parent)
	{
		foreach (FieldInfo field in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			Type type = field.FieldType;
			bool plain = type == typeof(PackedSprite) || type == typeof(SpriteText) || type == typeof(AudioSource)
				|| type == typeof(UIButton) || type == typeof(UIStateToggleBtn);
			if (!plain || field.GetValue(script) != null) continue;
			GameObject o = Obj(field.Name, parent);
			field.SetValue(script, o.GetType().GetMethod("AddComponent").MakeGenericMethod(type).Invoke(o, null));
		}
	}
}
