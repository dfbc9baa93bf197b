using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test is a fresh install played through the start's scenes: its own saved-values file,
// a new Manager, the billing stand-in answering unpaid.
public abstract class Play : IDisposable
{
	/// <summary>
	/// A fresh file name per test instance, so no test sees another's saved values.
	/// </summary>
	readonly string prefs = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs");
	protected Session game;

	protected Play()
	{
		// Set before Restart, so the first Session already has this test's file.
		Environment.SetEnvironmentVariable("ZOMBIE_JUICE_PREFS", prefs);
		IABAndroid.answer = IABAndroid.Answer.Unpaid;
		IABAndroid.owned.Clear();
		Restart();
	}

	public void Dispose()
	{
		File.Delete(prefs);
		// A test also fails if the host logged any error during it.
		Assert.Empty(Host.Errors);
	}

	// The program started again: a new Manager reads what was saved.
	protected void Restart()
	{
		// Clearing the static instance makes the next Manager.Instance() build a new Manager.
		typeof(Manager).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		game = new Session(7);
	}

	protected void Saved(string values)
	{
		// Spaces become tabs and semicolons new lines: "a 1;b 2" is written as "a\t1\nb\tb2"'s
		// form, a line per value; the whole file is replaced.
		File.WriteAllText(prefs, values.Replace(' ', '\t').Replace(';', '\n'));
	}

	/// <summary>
	/// Each read renders the screen anew.
	/// </summary>
	protected string Screen { get { return game.Show(); } }

	protected void Press(params string[] handlers)
	{
		foreach (string handler in handlers) game.Press(handler);
	}

	// Splashes over, then the choices pressed one by one; the level loads.
	protected void Choose(params string[] handlers)
	{
		game.Wait(5.5f);
		Press("PlayPressed");
		Press(handlers);
		game.Wait(0.2f);
	}

	// From the splashes to the scene select panel with the upgrade bought: only this test's
	// own call makes the billing stand-in answer paid.
	protected void BuyUpgrade()
	{
		IABAndroid.answer = IABAndroid.Answer.Paid;
		game.Wait(5.5f);
		Press("PlayPressed", "SetSceneAsShopping", "PurchaseUpgradeOne");
		game.Wait(1.1f);
		Press("PurchaseSuccessOKPressed");
	}

	// Chosen, tapped to start, counted in.
	protected void PlayLevel(params string[] handlers)
	{
		Choose(handlers);
		Press("StartGamePressed");
		// 3.1 s covers the count-in before play.
		game.Wait(3.1f);
	}

	protected static OutsideLevel1Manager Level
	{
		get { return GameObject.Find("GameManager").GetComponent<OutsideLevel1Manager>(); }
	}

	// Screen positions of the active objects with the tag that are on screen.
	protected static Vector3[] Seen(string tag)
	{
		System.Collections.Generic.List<Vector3> seen = new System.Collections.Generic.List<Vector3>();
		foreach (GameObject o in Host.Objects)
		{
			Vector3 p = Level.mainCamera.WorldToScreenPoint(o.transform.position);
			// Only points strictly inside the 960 x 640 screen count; one on an edge is not seen.
			if (o.active && o.tag == tag && p.x > 0 && p.x < 960 && p.y > 0 && p.y < 640) seen.Add(p);
		}
		return seen.ToArray();
	}

	// Waits, a frame at a time, for one to come on screen (left of the given screen x).
	protected Vector3 Next(string tag, float seconds, float leftOf = 960f)
	{
		// With zero seconds nothing is looked at and it throws at once.
		for (float t = 0; t < seconds; t += Session.FrameTime)
		{
			foreach (Vector3 p in Seen(tag))
			{
				if (p.x < leftOf) return p;
			}
			game.Wait(Session.FrameTime);
		}
		throw new Xunit.Sdk.XunitException("no " + tag + " came on screen");
	}

	// Swipes down the outside defence again and again, killing the zombies that reach it.
	protected void Defend(float seconds)
	{
		// Each pair of swipes is counted as 22 frames of the given time.
		for (float t = 0; t < seconds; t += 22 * Session.FrameTime)
		{
			game.Swipe(810f, 630f, 810f, 10f);
			game.Swipe(740f, 10f, 740f, 630f);
		}
	}

	// A zombie the level is running (not one waiting in a pool).
	protected ZombieController Walker()
	{
		Next("Zombie", 10f);
		// The first running zombie, not necessarily the one Next found.
		return Field<System.Collections.Generic.IList<ZombieController>>(Level, "activeZombies")[0];
	}

	// Walkers worth a point each, put one above the other at world x and held there.
	protected ZombieController[] LineUp(int count, float x)
	{
		ZombieController[] line = new ZombieController[count];
		for (int i = 0; i < count; i++)
		{
			// Up to 300 frames per place; if none turns up, line[i] stays null and the
			// SetStartPosition call throws.
			for (int frame = 0; frame < 300 && line[i] == null; frame++)
			{
				// Skips killed ones and any already in the line, so no walker is used twice.
				line[i] = Field<System.Collections.Generic.IList<ZombieController>>(Level, "activeZombies").FirstOrDefault(z => !z.IsKilled() && Field<int>(z, "pointsValue") == 1 && System.Array.IndexOf(line, z) < 0);
				if (line[i] == null) game.Wait(Session.FrameTime);
			}
			// Rows 100 apart: i = 0 at 150, i = 1 at 50, i = 2 at -50.
			line[i].SetStartPosition(new Vector3(x, 150f - 100f * i, 150f - 100f * i));
			line[i].FreezeZombie();
		}
		return line;
	}

	// A short swipe down across the point, just ahead of a walker.
	protected void Slash(Vector3 at)
	{
		game.Swipe(at.x + 10f, at.y + 80f, at.x + 10f, at.y - 80f);
	}

	protected static void SetField(object owner, string name, object value)
	{
		// Base types are walked because DeclaredOnly finds no inherited field; an unknown name
		// throws with that name.
		for (Type t = owner.GetType(); t != null; t = t.BaseType)
		{
			FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly);
			if (f != null)
			{
				f.SetValue(owner, value);
				return;
			}
		}
		throw new ArgumentException(name);
	}

	protected static T Field<T>(object owner, string name)
	{
		for (Type t = owner.GetType(); t != null; t = t.BaseType)
		{
			FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly);
			// T must match the field's type exactly for a value type; an int field read as float
			// throws.
			if (f != null) return (T)f.GetValue(owner);
		}
		throw new ArgumentException(name);
	}
}
