/*
 * Checks the granny boss, the dog, the trolley, the fog, the spear traps, hound packs and each
 * level's scenery and defence. Most facts start a level through Play's helpers, push the level's
 * private clock or blood level through SetField and ChangeBloodLevel, then wait or defend and read
 * objects from Host.Objects and private fields. First and OnScreen count only active objects whose
 * x lies within 480 of zero.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The granny boss and the hazards, the scenery and defence of each level.
public class HazardTests : Play
{
	static GameObject First(string tag)
	{
		return Host.Objects.FirstOrDefault(o => o.active && o.tag == tag && Mathf.Abs(o.transform.position.x) < 480f);
	}

	[Fact]
	public void GrannyComesWithAWarningAndThrowsCats()
	{
		PlayLevel("SetSceneAsUrban", "SurvivalPressed");
		SetField(Level, "gameTime", 59.95f);
		Level.ChangeBloodLevel(600f);
		// Up to 60 rounds of Defend(0.7f), about 42 seconds, for the granny to appear; the next
		// loop waits the same way for her first cat.
		for (int i = 0; i < 60 && First("Granny") == null; i++) Defend(0.7f);
		Assert.Equal(-367.451294f, Level.bossWarningObject.transform.localPosition.x);
		for (int i = 0; i < 30 && First("Cat") == null; i++) Defend(0.7f);
		Assert.NotNull(First("Cat"));
		// Once a cat is out, the warning sits at x = -1000, away from its shown position.
		Assert.Equal(-1000f, Level.bossWarningObject.transform.localPosition.x);

		game.Toggle("nukeButton");
		game.Touch(TouchPhase.Began, 480f, 320f);
		game.Wait(0.2f);
		Assert.Equal(1, Field<int>(Level, "currentGrannyKills"));
	}

	[Fact]
	public void TheBladeTurnsTheDogAndAGnomeKillsIt()
	{
		PlayLevel("SetSceneAsUrban", "SurvivalPressed");
		SetField(Level, "gameTime", 14.9f);
		Slash(Next("Doggy", 30f));
		// First throws if no object is tagged TransformedDoggy, so the slash must have turned the
		// dog.
		GameObject dog = Host.Objects.First(o => o.tag == "TransformedDoggy");
		Level.ChangeBloodLevel(600f);
		Defend(4f);
		Assert.Equal("DOGGY_ATTACK", Field<object>(dog.GetComponent<DoggyController>(), "myState").ToString());
		game.Toggle("gnomeButton");
		// The dog's world position is turned into screen coordinates so the gnome touch lands on
		// it.
		Vector3 at = Level.mainCamera.WorldToScreenPoint(dog.transform.position);
		game.Touch(TouchPhase.Began, at.x, at.y);
		game.Wait(1.5f);
		Assert.Equal(1, Field<int>(Level, "currentDoggyKills"));
		Assert.False(dog.active);
	}

	[Fact]
	public void TheTrolleyBlowsUpAfterFiveHitsAndComesBack()
	{
		BuyUpgrade();
		Press("SetSceneAsShopping", "SurvivalPressed");
		game.Wait(0.2f);
		Press("StartGamePressed");
		game.Wait(3.1f);
		GameObject trolley = First("Trolley");
		ZombieController zombie = Walker();
		// The zombie stands 100 to the right of the trolley and is frozen so it stays in reach of
		// the blast; the loop asserts it lives before each of the five slashes, so only the fifth
		// kills it.
		zombie.SetStartPosition(trolley.transform.position + new Vector3(100f, 0f, 0f));
		zombie.FreezeZombie();
		for (int i = 0; i < 5; i++)
		{
			Assert.False(zombie.IsKilled());
			Slash(Level.mainCamera.WorldToScreenPoint(trolley.transform.position));
			game.Wait(0.2f);
		}
		Assert.True(zombie.IsKilled());
		game.Wait(0.7f);
		Assert.True(trolley.GetComponent<PackedSprite>().IsHidden());
		// After 23.5 seconds of defending the trolley shows again.
		Defend(23.5f);
		Assert.False(trolley.GetComponent<PackedSprite>().IsHidden());

		// Hit again while it blows up: it still hides after the whole explosion.
		game.Wait(3f);
		TrolleyController cart = trolley.GetComponent<TrolleyController>();
		// Four hits 0.4 seconds apart, then two hits a frame apart; the trolley still shows 0.4
		// seconds later and is hidden only after 0.2 more.
		for (int i = 0; i < 4; i++)
		{
			cart.Hit();
			game.Wait(0.4f);
		}
		cart.Hit();
		game.Wait(Session.FrameTime);
		cart.Hit();
		game.Wait(0.4f);
		Assert.False(trolley.GetComponent<PackedSprite>().IsHidden());
		game.Wait(0.2f);
		Assert.True(trolley.GetComponent<PackedSprite>().IsHidden());
	}

	[Fact]
	public void FogSentLeftCrossesTheScreenBeforeItIsPutAway()
	{
		BuyUpgrade();
		Press("SetSceneAsGraveyard", "LastStandPressed", "OutsidePressed");
		game.Wait(0.2f);
		GraveyardParalaxScript fog = Host.Objects.Select(o => o.GetComponent<GraveyardParalaxScript>()).First(f => f != null);
		// Init is repeated until it picks the left-going direction.
		do fog.Init(); while (!Field<bool>(fog, "isGoingLeft"));
		fog.PrivateUpdate();
		Assert.True(fog.gameObject.active);
		// x = -490 lies past the 480 edge on the left, so the next update puts the fog away.
		fog.transform.position = new Vector3(-490f, 0f, -400f);
		fog.PrivateUpdate();
		Assert.False(fog.gameObject.active);
	}

	[Fact]
	public void SpearTrapsThrustWhenTheBladeHitsTheirTrigger()
	{
		BuyUpgrade();
		Press("SetSceneAsGraveyard", "SurvivalPressed");
		game.Wait(0.2f);
		Press("StartGamePressed");
		game.Wait(3.1f);
		ZombieController zombie = Walker();
		// The zombie is placed where the downward swipe at screen x 160 crosses a spear trap's
		// trigger; the kill is asserted right after the swipe, with no wait.
		zombie.SetStartPosition(new Vector3(-80f, 100f, 100f));
		game.Wait(0.1f);
		Assert.False(zombie.IsKilled());
		game.Swipe(160f, 500f, 160f, 340f);
		Assert.True(zombie.IsKilled());
	}

	[Fact]
	public void HoundsComeInPacksEveryThirtySeconds()
	{
		PlayLevel("SetSceneAsUrban", "LastStandPressed", "OutsidePressed");
		// The level clock is set to 29.95 so the 0.5 second wait carries it past 30 seconds.
		SetField(Level, "gameTime", 29.95f);
		game.Wait(0.5f);
		int pack = Field<int>(Level, "packSize");
		// InRange includes both ends, so a pack of 4 to 8 hounds passes, and each must be an
		// active fastZombie clone.
		Assert.InRange(pack, 4, 8);
		Assert.Equal(pack, Host.Objects.Count(o => o.active && o.name == "fastZombie(Clone)" && o.GetComponent<ZombieController>().GetIsActive()));
	}

	static bool OnScreen<T>(System.Func<GameObject, bool> match) where T : Component
	{
		return Host.Objects.Any(o => o.active && o.GetComponent<T>() != null && match(o) && Mathf.Abs(o.transform.position.x) < 480f);
	}

	[Theory]
	[InlineData("SetSceneAsUrban", "OutsidePressed", "fence")]
	[InlineData("SetSceneAsUrban", "InsidePressed", "bed")]
	[InlineData("SetSceneAsShopping", "OutsidePressed", "shopFront")]
	[InlineData("SetSceneAsShopping", "InsidePressed", "counter")]
	[InlineData("SetSceneAsGraveyard", "OutsidePressed", "graveyardGate")]
	[InlineData("SetSceneAsGraveyard", "InsidePressed", "sarcophagus")]
	public void EachLevelHasItsDefenceAndScenery(string scene, string map, string defence)
	{
		BuyUpgrade();
		Press(scene, "LastStandPressed", map);
		game.Wait(0.2f);
		Press("StartGamePressed");
		// Each flag is or-ed over 210 frames, so it stays true once its kind of object has been on
		// screen in any frame.
		bool foreground = false, litter = false, fog = false;
		for (int i = 0; i < 210; i++)
		{
			game.Wait(Session.FrameTime);
			foreground |= OnScreen<ParalaxForegroundScript>(o => true);
			litter |= OnScreen<LitterScript>(o => o.name.StartsWith("litter"));
			fog |= OnScreen<GraveyardParalaxScript>(o => true);
		}
		Assert.Equal(defence, Field<DefenceScript>(Level, "defenceScript").name);
		// Only level 1 shows the foreground, only level 3 the litter, only level 5 the fog and the
		// tree between x = -299 and -200.
		Assert.Equal(Level.GetLevel() == 1, foreground);
		Assert.Equal(Level.GetLevel() == 3, litter);
		Assert.Equal(Level.GetLevel() == 5, fog);
		Vector3 tree = Level.graveyardTree.transform.position;
		Assert.Equal(Level.GetLevel() == 5, tree.x > -299f && tree.x < -200f);
	}
}
