// Stand-in for the Unity engine (UnityEngine): the host side that Unity itself would be.
// It keeps the registered scenes and the loaded one, runs frames (Start, Update, coroutines,
// triggers) and clones prefabs. The start program (example/) and the tests drive it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public float wait;
			public int startFrame;
		}

		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly Dictionary<string, MethodInfo> messages = new Dictionary<string, MethodInfo>();
		internal static List<GameObject> objects = new List<GameObject>();
		static List<Routine> routines = new List<Routine>();
		static List<KeyValuePair<float, Action>> later = new List<KeyValuePair<float, Action>>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		static string levelToLoad;
		static int frame;

		public static readonly List<Exception> Errors = new List<Exception>();
		public static string SceneName { get; private set; }
		public static bool HasQuit { get; internal set; }
		public static IList<GameObject> Objects { get { return objects.AsReadOnly(); } }

		// Forgets everything: scenes, the loaded scene, time, input, saved values read so far.
		public static void Reset(int seed)
		{
			Unload();
			scenes.Clear();
			later.Clear();
			Errors.Clear();
			levelToLoad = null;
			SceneName = null;
			HasQuit = false;
			frame = 0;
			Time.deltaTime = 0f;
			Input.Clear();
			PlayerPrefs.Forget();
			Random.Seed(seed);
		}

		public static void Register(string name, Action build)
		{
			scenes[name] = build;
		}

		// Loads a registered scene at once: the old one is dropped, the new one built.
		public static void Load(string name)
		{
			Unload();
			SceneName = name;
			scenes[name]();
		}

		internal static void LoadAtEndOfFrame(string name)
		{
			levelToLoad = name;
		}

		// A prefab is a template: it leaves the scene and is never started, updated or found.
		public static GameObject Prefab(GameObject template)
		{
			template.isPrefab = true;
			objects.Remove(template);
			foreach (Transform child in template.transform.children)
			{
				Prefab(child.gameObject);
			}
			return template;
		}

		public static void Frame(float step)
		{
			frame++;
			Time.deltaTime = step;
			StartNewBehaviours();
			foreach (MonoBehaviour b in Behaviours())
			{
				if (b.started && b.gameObject.active) Send(b, "Update", null);
			}
			StepRoutines(step);
			Physics.SendTriggers(touching, out touching);
			RunLater(step);
			Input.Clear();
			if (levelToLoad != null)
			{
				string name = levelToLoad;
				levelToLoad = null;
				Load(name);
			}
		}

		internal static void Later(float seconds, Action action)
		{
			later.Add(new KeyValuePair<float, Action>(seconds, action));
		}

		static void RunLater(float step)
		{
			List<KeyValuePair<float, Action>> due = new List<KeyValuePair<float, Action>>();
			for (int i = 0; i < later.Count; i++)
			{
				later[i] = new KeyValuePair<float, Action>(later[i].Key - step, later[i].Value);
				if (later[i].Key <= 1e-4f) due.Add(later[i]);
			}
			foreach (KeyValuePair<float, Action> d in due)
			{
				later.Remove(d);
				Run(d.Value);
			}
		}

		static void Unload()
		{
			foreach (MonoBehaviour b in Behaviours())
			{
				if (b.started) Send(b, "OnDestroy", null);
			}
			objects = new List<GameObject>();
			routines = new List<Routine>();
			touching = new HashSet<(Collider, Collider)>();
		}

		static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject o in objects.ToArray())
			{
				foreach (Component c in o.components)
				{
					if (c is MonoBehaviour) list.Add((MonoBehaviour)c);
				}
			}
			return list;
		}

		// Start runs once, on the first frame the object is active, before its first Update.
		static void StartNewBehaviours()
		{
			bool any = true;
			while (any)
			{
				any = false;
				foreach (MonoBehaviour b in Behaviours())
				{
					if (b.started || !b.gameObject.active) continue;
					b.started = true;
					any = true;
					Send(b, "Start", null);
				}
			}
		}

		// Message methods are found through the class chain, private ones too; the most derived wins.
		internal static void Send(MonoBehaviour target, string message, object argument)
		{
			Type type = target.GetType();
			string key = type.FullName + "." + message;
			MethodInfo method;
			if (!messages.TryGetValue(key, out method))
			{
				int arguments = argument == null ? 0 : 1;
				for (Type t = type; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
				{
					foreach (MethodInfo m in t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					{
						if (m.Name == message && m.GetParameters().Length == arguments) method = m;
					}
				}
				messages[key] = method;
			}
			if (method != null) Run(() => method.Invoke(target, argument == null ? null : new object[] { argument }));
		}

		// As in Unity, a script's exception is reported and the frame goes on.
		internal static void Run(Action action)
		{
			try
			{
				action();
			}
			catch (Exception e)
			{
				Exception error = e is TargetInvocationException && e.InnerException != null ? e.InnerException : e;
				Errors.Add(error);
				Console.Error.WriteLine(error);
			}
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
		{
			Routine routine = new Routine { owner = owner, body = body, startFrame = frame };
			if (Advance(routine)) routines.Add(routine);
		}

		// Runs a coroutine to its next yield: 0 or null waits a frame, WaitForSeconds its time.
		static bool Advance(Routine routine)
		{
			bool more = false;
			Run(() => more = routine.body.MoveNext());
			if (!more) return false;
			WaitForSeconds wait = routine.body.Current as WaitForSeconds;
			routine.wait = wait == null ? 0f : wait.seconds;
			return true;
		}

		// A coroutine stops with its object's deactivation.
		static void StepRoutines(float step)
		{
			foreach (Routine routine in routines.ToArray())
			{
				if (!routine.owner.gameObject.active)
				{
					routines.Remove(routine);
					continue;
				}
				if (routine.startFrame == frame) continue;
				routine.wait -= step;
				if (routine.wait > 1e-4f) continue;
				if (!Advance(routine)) routines.Remove(routine);
			}
		}

		// Instantiate: children and components copied, references inside the template pointed
		// at the copies; the copy joins the loaded scene.
		internal static GameObject Clone(GameObject original)
		{
			Dictionary<object, object> copies = new Dictionary<object, object>();
			GameObject copy = CopyTree(original, null, copies);
			foreach (KeyValuePair<object, object> pair in copies)
			{
				if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, copies);
			}
			copy.name = original.name + "(Clone)";
			return copy;
		}

		static GameObject CopyTree(GameObject original, Transform parent, Dictionary<object, object> copies)
		{
			GameObject copy = new GameObject(original.name);
			copy.tag = original.tag;
			copy.active = original.active;
			copies[original] = copy;
			copies[original.transform] = copy.transform;
			copy.transform.parent = parent;
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.localRotation = original.transform.localRotation;
			copy.transform.localScale = original.transform.localScale;
			foreach (Component c in original.components)
			{
				if (c is Transform) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.Attach(n);
				copies[c] = n;
			}
			foreach (Transform child in original.transform.children)
			{
				CopyTree(child.gameObject, copy.transform, copies);
			}
			return copy;
		}

		static void CopyFields(object source, object target, Dictionary<object, object> copies)
		{
			for (Type t = source.GetType(); t != typeof(Component); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				{
					if (!f.IsDefined(typeof(NonSerializedAttribute), false)) f.SetValue(target, CopyValue(f.GetValue(source), copies));
				}
			}
		}

		static object CopyValue(object value, Dictionary<object, object> copies)
		{
			object copy;
			if (value is Object) return copies.TryGetValue(value, out copy) ? copy : value;
			if (value is Delegate) return null;
			Array array = value as Array;
			if (array != null)
			{
				Array result = (Array)array.Clone();
				for (int i = 0; i < array.Length; i++) result.SetValue(CopyValue(array.GetValue(i), copies), i);
				return result;
			}
			ICloneable cloneable = value as ICloneable;
			return cloneable == null || value is string ? value : cloneable.Clone();
		}
	}
}
