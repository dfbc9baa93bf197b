/*
 * Plays levels through Play's helpers and checks the countdown and pause, swipe kills and the
 * defence's life, combo bonuses and words, the homewares and nano weapon sets unlocked by blood,
 * and Freakout's clock. Facts read the printed Screen text and private level fields such as
 * currentZombieKills and comboCount.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Playing a level, combos and words, the two weapon sets, the modes.
public class LevelTests : Play
{
	[Fact]
	public void SwipesKillZombiesThatOtherwiseHurtTheDefence()
	{
		Choose("SetSceneAsUrban", "SurvivalPressed");
		Assert.Contains("text tapText: TAP TO START", Screen);
		Press("StartGamePressed");
		game.Wait(1.5f);
		// 1.5 seconds after the start tap the countdown shows 2 and the level is still paused; 3.1
		// seconds in total unpauses it.
		Assert.Contains("text countdown: 2", Screen);
		Assert.True(Level.GetIsPaused());
		game.Wait(1.6f);
		Assert.False(Level.GetIsPaused());

		Slash(Next("Zombie", 5f));
		game.Wait(0.6f);
		Assert.Contains("text scoreText: 1", Screen);
		Assert.Equal(1, Field<int>(Level, "currentZombieKills"));

		Transform fence = Level.fenceObject.transform;
		bool shook = false;
		// Waits up to 300 frames for the defence's life to drop from 99, noting whether the fence
		// ever moves off x = 380 while it is hit.
		for (int i = 0; i < 300 && Screen.Contains("normalLifeText: 99"); i++)
		{
			game.Wait(Session.FrameTime);
			shook |= fence.localPosition.x != 380f;
		}
		// 89 means a single hit took 10 life.
		Assert.Contains("text normalLifeText: 89", Screen);
		Assert.True(shook);

		Press("PauseButtonPressed");
		Vector3[] before = Seen("Zombie");
		game.Wait(1f);
		// Assert.Equal compares the Vector3 elements with Equals, which in Math.cs allows a
		// squared distance below 1e-10, so paused zombies must not move beyond that.
		Assert.Equal(before, Seen("Zombie"));
		Press("PlayButtonPressed");
		game.Wait(0.1f);
		Assert.False(Level.GetIsPaused());
	}

	[Fact]
	public void KillsInOneSwipeGiveBonusPointsAndAWord()
	{
		PlayLevel("SetSceneAsUrban", "LastStandPressed", "OutsidePressed");
		LineUp(3, -100f);
		game.Swipe(380f, 630f, 380f, 10f);
		// Read at once after the swipe; the score text is read only after a 0.1 second wait.
		int kills = Field<int>(Level, "currentZombieKills");
		Assert.Equal(3, kills);
		game.Wait(0.1f);
		Assert.Contains("text scoreText: " + (kills + 50), Screen);
		Assert.Matches("word: (JUICY|GROOVY)!", Screen);

		// A swipe going left that bends a little across ±180 degrees keeps its combo; a sharp turn ends it.
		game.Touch(TouchPhase.Began, 900f, 600f);
		game.Touch(TouchPhase.Moved, 800f, 602f);
		for (int i = 0; i < 3; i++) Level.AddPoints(1);
		game.Touch(TouchPhase.Moved, 700f, 598f);
		game.Touch(TouchPhase.Moved, 600f, 602f);
		Assert.True(Field<int>(Level, "comboCount") >= 3);
		// This move goes straight down by 102, a sharp turn, so comboCount drops to 0.
		game.Touch(TouchPhase.Moved, 600f, 500f);
		Assert.Equal(0, Field<int>(Level, "comboCount"));
		game.Touch(TouchPhase.Ended, 600f, 500f);
	}

	[Fact]
	public void BloodUnlocksTheHomewaresWeapons()
	{
		PlayLevel("SetSceneAsUrban", "SurvivalPressed");
		Assert.Contains("toggle gnomeButton: Disabled (disabled)", Screen);
		Level.ChangeBloodLevel(600f);
		game.Wait(8f);
		Assert.Contains("toggle gnomeButton: Available\n", Screen);
		Assert.Contains("toggle nukeButton: Available\n", Screen);

		game.Toggle("gnomeButton");
		Vector3 z = Next("Zombie", 5f);
		// The gnome is dropped 40 to the right of the zombie's screen position.
		game.Touch(TouchPhase.Began, z.x + 40f, z.y);
		game.Wait(1f);
		Assert.Equal(1, Field<int>(Level, "gnomeKills"));

		game.Toggle("gunButton");
		z = Next("Zombie", 5f);
		game.Touch(TouchPhase.Began, 300f, z.y);
		// Thirty Stationary touches on one spot keep the gun firing at the zombie's height.
		for (int i = 0; i < 30; i++) game.Touch(TouchPhase.Stationary, 300f, z.y);
		Assert.True(Field<int>(Level, "gunKills") > 0);

		Level.ChangeBloodLevel(600f);
		game.Wait(3f);
		game.Toggle("nukeButton");
		Next("Zombie", 5f);
		game.Touch(TouchPhase.Began, 500f, 300f);
		game.Wait(0.2f);
		// After the nuke every active zombie on screen must be killed, not just one.
		Assert.All(Host.Objects.Where(o => o.active && o.tag == "Zombie" && Mathf.Abs(o.transform.position.x) < 480f), o => Assert.True(o.GetComponent<ZombieController>().IsKilled()));
		Assert.True(Field<int>(Level, "gasKills") > 0);
		game.Wait(1f);
		// One second after the nuke the gnome button reads Available (disabled).
		Assert.Contains("toggle gnomeButton: Available (disabled)", Screen);

		Level.ChangeBloodLevel(600f);
		game.Wait(8f);
		game.Toggle("mowerButton");
		z = Next("Zombie", 5f);
		game.Touch(TouchPhase.Began, z.x + 40f, z.y);
		game.Wait(0.5f);
		Assert.True(Field<int>(Level, "mowerKills") > 0);
	}

	[Fact]
	public void BloodUnlocksTheNanoWeaponsOnceBought()
	{
		BuyUpgrade();
		Press("ToggleArmory", "SetWeaponHUDAsNano", "SetSceneAsUrban", "SurvivalPressed");
		game.Wait(0.2f);
		Press("StartGamePressed");
		game.Wait(3.1f);
		Level.ChangeBloodLevel(600f);
		Defend(8f);
		Assert.Contains("toggle bombButton: Available\n", Screen);

		game.Toggle("bombButton");
		ZombieController zombie = Walker();
		// The walker is placed so the bomb dropped at screen centre kills it.
		zombie.SetStartPosition(new Vector3(137f, 196f, 196f));
		game.Touch(TouchPhase.Began, 480f, 320f);
		game.Wait(0.3f);
		Assert.True(zombie.IsKilled());

		Level.ChangeBloodLevel(600f);
		game.Toggle("laserSwordButton");
		Defend(5f);
		game.Toggle("beamCannonButton");
		Vector3 z = Next("Zombie", 10f, 450f);
		int kills = Field<int>(Level, "currentZombieKills");
		game.Touch(TouchPhase.Began, 700f, z.y);
		for (int i = 0; i < 30; i++) game.Touch(TouchPhase.Stationary, 700f, z.y);
		game.Touch(TouchPhase.Ended, 700f, z.y);
		Assert.True(Field<int>(Level, "currentZombieKills") > kills);

		game.Toggle("laserSwordButton");
		Defend(1f);
		game.Toggle("laserGateButton");
		z = Next("Zombie", 10f, 450f);
		game.Touch(TouchPhase.Began, 700f, z.y);
		kills = Field<int>(Level, "currentZombieKills");
		game.Wait(4f);
		Assert.True(Field<int>(Level, "currentZombieKills") > kills);

		game.Toggle("turretButton");
		game.Touch(TouchPhase.Began, 480f, 320f);
		kills = Field<int>(Level, "currentZombieKills");
		game.Wait(5f);
		Assert.True(Field<int>(Level, "currentZombieKills") > kills);
	}

	[Fact]
	public void FreakoutEndsWhenItsNinetySecondsAreUp()
	{
		PlayLevel("SetSceneAsUrban", "LastStandPressed", "OutsidePressed");
		// A Freakout round shows 89 at the start and 87 two seconds later.
		Assert.Contains("text timeText: 89", Screen);
		game.Wait(2f);
		Assert.Contains("text timeText: 87", Screen);
		// With one second left, the 1.5 second wait runs the clock out and sets timeUp.
		SetField(Level, "currentTime", 1f);
		game.Wait(1.5f);
		Assert.True(Field<bool>(Level, "timeUp"));
		game.Wait(6f);
		Assert.Contains("text gameTypeText: FREAKOUT!: OUTSIDE", Screen);
	}
}
