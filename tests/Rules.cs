/*
 * Checks the game's rules in levels started from the menu, and reads private fields of the level
 * and its zombies by reflection. It covers damage by zombie kind, what a kill pays, combo bonuses
 * and the blood they hold back, weapons that follow the blood, each mode's life rules, ranks, high
 * scores per mode and map, the purchase answers and locked choices, the list OK button and the
 * bounds of extra dogs.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The rules the game rests on: damage, combos, blood and weapons, the modes, ranks, high scores,
// the purchase check, the menu's OK button, the dogs' bounds.
public class Rules : Play
{
	[Fact]
	public void ZombiesTakeDamageByWeaponAndLife()
	{
		PlayLevel("SetSceneAsUrban", "LastStandPressed", "OutsidePressed");
		ZombieController fat = null;
		// Waits up to 300 frames for a fat zombie within 400 units of x zero.
		for (int i = 0; i < 300 && fat == null; i++)
		{
			game.Wait(Session.FrameTime);
			fat = Field<IList<ZombieController>>(Level, "activeZombies").FirstOrDefault(z => z is FatZombieController && Mathf.Abs(z.transform.position.x) < 400f);
		}
		int score = Field<int>(Level, "currentScore");
		// Two hits of damage 1 leave the fat zombie alive; the third, after a 0.25 second wait,
		// kills it, and the kill adds 2 to the score.
		fat.KillZombie(1, false);
		Assert.False(fat.IsKilled());
		fat.KillZombie(1, false);
		Assert.False(fat.IsKilled());
		game.Wait(0.25f);
		fat.KillZombie(1, false);
		Assert.True(fat.IsKilled());
		Assert.Equal(score + 2, Field<int>(Level, "currentScore"));

		ZombieController generic = Walker();
		int kills = Field<int>(Level, "currentZombieKills");
		score = Field<int>(Level, "currentScore");
		// Read straight after the kill, the kill count has gone up by one while the score has not
		// moved.
		generic.KillZombie(5, false);
		Assert.True(generic.IsKilled());
		Assert.Equal(kills + 1, Field<int>(Level, "currentZombieKills"));
		Assert.Equal(score, Field<int>(Level, "currentScore"));

		ZombieController other = Walker();
		// With true passed, the kill is not counted: the total stays one above the earlier
		// reading.
		other.KillZombie(5, true);
		Assert.True(other.IsKilled());
		Assert.Equal(kills + 1, Field<int>(Level, "currentZombieKills"));

		GrannyController granny = Field<GrannyController>(Level, "grannyZombie");
		// The granny's kill is counted apart in currentGrannyKills and leaves the score as it was.
		granny.KillZombie(11, false);
		Assert.True(granny.IsKilled());
		Assert.Equal(score, Field<int>(Level, "currentScore"));
		Assert.Equal(1, Field<int>(Level, "currentGrannyKills"));
	}

	[Theory]
	[InlineData(2, 0, 0, null)]
	[InlineData(3, 3, 50, "(JUICY|GROOVY)!")]
	[InlineData(5, 0, 200, "(GRAVEYARD|MONSTER MASH)!")]
	[InlineData(7, 0, 700, "SLAUGHTERHOUSE!")]
	[InlineData(10, 0, 1000, "SIIK DAD!")]
	public void CombosPayBySize(int kills, int bloodKills, int bonus, string word)
	{
		// While the combo is active, points and blood are held back, and the blood level reads
		// zero until the combo ends. For example, 3 kills with 3 blood changes of 8 end at a score
		// of 3 + 50 = 53 and a blood level of 3 * 8 * 2 = 48, because the held blood is doubled.
		Choose("SetSceneAsUrban", "LastStandPressed", "OutsidePressed");
		Level.SetComboActive(true);
		for (int i = 0; i < kills; i++)
		{
			Level.AddPoints(1);
			if (i < bloodKills) Level.ChangeBloodLevel(8f);
		}
		Assert.Equal(0f, Field<float>(Level, "currentBloodLevel"));
		Level.SetComboActive(false);
		Assert.Equal(kills + bonus, Field<int>(Level, "currentScore"));
		Assert.Equal(bloodKills * 8 * 2, Field<float>(Level, "currentBloodLevel"));
		if (word == null) Assert.DoesNotContain("word:", Screen);
		else Assert.Matches("word: " + word, Screen);
	}

	[Fact]
	public void APackKilledWholePaysItsPointsAgain()
	{
		Choose("SetSceneAsUrban", "LastStandPressed", "OutsidePressed");
		// With a pack of 2, killing both hounds in one combo pays their 2 points and the same 2
		// again, so the score is 4.
		Level.SetPackSize(2);
		Level.SetComboActive(true);
		Level.KillHound();
		Level.KillHound();
		Level.SetComboActive(false);
		Assert.Equal(4, Field<int>(Level, "currentScore"));
		Assert.Contains("word: PACK KILL!", Screen);
	}

	[Fact]
	public void WeaponsFollowTheBloodAndFallBackWhenItRunsOut()
	{
		PlayLevel("SetSceneAsUrban", "SurvivalPressed");
		// 250 blood makes the gnome and gun available but leaves the mower disabled; dropping 100
		// blood then takes weapon 3 back to weapon 1.
		Level.ChangeBloodLevel(250f);
		game.Wait(4f);
		Assert.Contains("toggle gnomeButton: Available\n", Screen);
		Assert.Contains("toggle gunButton: Available\n", Screen);
		Assert.Contains("toggle mowerButton: Available (disabled)", Screen);
		game.Toggle("gunButton");
		Assert.Equal(3, Level.GetCurrentWeapon());
		Level.ChangeBloodLevel(-100f);
		Assert.Equal(1, Level.GetCurrentWeapon());
		game.Wait(0.1f);
		Assert.Matches("toggle gunButton: \\w+ \\(disabled\\)", Screen);
	}

	[Fact]
	public void AnActiveNanoBombStaysActiveWhenTappedAgain()
	{
		BuyUpgrade();
		Press("ToggleArmory", "SetWeaponHUDAsNano", "SetSceneAsUrban", "SurvivalPressed");
		game.Wait(0.2f);
		Press("StartGamePressed");
		game.Wait(3.1f);
		Level.ChangeBloodLevel(600f);
		// Defend keeps swiping for 8 seconds before the bomb is tapped; the second tap must leave
		// weapon 5 active.
		Defend(8f);
		game.Toggle("bombButton");
		game.Toggle("bombButton");
		Assert.Contains("toggle bombButton: Active\n", Screen);
		Assert.Equal(5, Level.GetCurrentWeapon());
	}

	[Fact]
	public void SurvivalRegainsLowLifeThenFallsBackInside()
	{
		PlayLevel("SetSceneAsUrban", "SurvivalPressed");
		// After 80 life is lost, survival shows 20 a second later, while the Last Stand outside
		// level below shows 19. A further 99 then moves play inside to map type 1, level 2 and the
		// bed defence, with 99 life and a pause that ends within 3.1 seconds.
		Level.TakeLife(80);
		game.Wait(1.05f);
		Assert.Contains("text normalLifeText: 20", Screen);
		Level.TakeLife(99);
		game.Wait(2f);
		Assert.Equal(1, Level.GetMapType());
		Assert.Equal(2, Level.GetLevel());
		Assert.Equal("bed", Field<DefenceScript>(Level, "defenceScript").name);
		Assert.Contains("text normalLifeText: 99", Screen);
		Assert.True(Level.GetIsPaused());
		game.Wait(3.1f);
		Assert.False(Level.GetIsPaused());
	}

	[Fact]
	public void FreakoutLifeDoesNotComeBack()
	{
		PlayLevel("SetSceneAsUrban", "LastStandPressed", "OutsidePressed");
		Level.TakeLife(80);
		game.Wait(1.05f);
		Assert.Contains("text normalLifeText: 19", Screen);
	}

	[Fact]
	public void LifeHackerDrainsLifeAndFreesSouls()
	{
		BuyUpgrade();
		Press("SetSceneAsUrban", "LicheMasterPressed", "OutsidePressed");
		game.Wait(0.2f);
		Press("StartGamePressed");
		game.Wait(3.1f);
		game.Wait(1f);
		// A second after the count-in, life reads 96, and a slash ahead of the next zombie leaves
		// an active soul within 480 of x zero.
		Assert.Contains("text normalLifeText: 96", Screen);
		Slash(Next("Zombie", 5f));
		Assert.Contains(Host.Objects, o => o.active && o.GetComponent<SoulScript>() != null && Mathf.Abs(o.transform.position.x) < 480f);
	}

	[Fact]
	public void OhGnomeRegainsBloodAndFillsTheGnomeButtons()
	{
		BuyUpgrade();
		Press("SetSceneAsUrban", "GnomefieldPressed", "OutsidePressed");
		game.Wait(0.2f);
		// This mode starts with half the maximum blood and no weapon chosen, and it regains
		// between 44 and 55 blood in one second.
		Assert.Equal(Field<int>(Level, "maxBloodLevel") / 2, Field<float>(Level, "currentBloodLevel"));
		Press("StartGamePressed");
		game.Wait(3.1f);
		Assert.Equal(0, Level.GetCurrentWeapon());
		float blood = Field<float>(Level, "currentBloodLevel");
		game.Wait(1f);
		Assert.InRange(Field<float>(Level, "currentBloodLevel") - blood, 44f, 55f);
		Assert.Contains("toggle gnomeButtonTwo: Active\n", Screen);
		game.Wait(1.5f);
		game.Toggle("gnomeButtonThree");
		Assert.Equal(2, Level.GetCurrentWeapon());
		Level.ChangeBloodLevel(-1000f);
		game.Wait(0.1f);
		Assert.Matches("toggle gnomeButtonTwo: \\w+ \\(disabled\\)", Screen);
	}

	[Theory]
	[InlineData(0, "NEWBIE")]
	[InlineData(1, "NEWBIE")]
	[InlineData(2, "TRAINEE")]
	[InlineData(200, "TRAINEE")]
	[InlineData(201, "GREENTHUMB")]
	[InlineData(1000001, "REAPER")]
	[InlineData(2000001, "BARACK EMBALMER")]
	public void RanksFollowTheTotalKills(int kills, string rank)
	{
		// The pairs sit on the boundaries: 1 kill is NEWBIE, 2 is TRAINEE, 200 is still TRAINEE
		// and 201 is GREENTHUMB. The trailing newline stops a rank from matching as the start of a
		// longer line.
		Saved("totalZombieKills " + kills);
		game.Wait(5.5f);
		Assert.Contains("text rankText: " + rank + "\n", Screen);
		Press("OpenFeintPressed");
		Assert.Contains("text collectionsRankText: " + rank + "\n", Screen);
	}

	[Fact]
	public void ARankUpIsFlaggedOnceWhenReached()
	{
		Manager manager = Manager.Instance();
		// The second kill reaches rank2 and raises the flag; after the reset, 100 more kills stay
		// below rank3, and the total is 102.
		manager.AddToTotalZombieKills(1);
		Assert.False(manager.GetDidRankUp());
		manager.AddToTotalZombieKills(1);
		Assert.True(manager.GetDidRankUp() && manager.rank2 && !manager.rank3);
		manager.ResetDidRankUp();
		manager.AddToTotalZombieKills(100);
		Assert.False(manager.GetDidRankUp());
		Assert.Equal(102, manager.GetCurrentZombieKills());
	}

	[Theory]
	[InlineData("LastStandPressed", "OutsidePressed", "outsideHighscore")]
	[InlineData("LastStandPressed", "InsidePressed", "insideHighscore")]
	[InlineData("SurvivalPressed", null, "survivalHighScore")]
	[InlineData("GnomefieldPressed", "OutsidePressed", "gnomefieldOutsideHighscore")]
	[InlineData("GnomefieldPressed", "InsidePressed", "gnomefieldInsideHighscore")]
	[InlineData("LicheMasterPressed", "OutsidePressed", "licheMasterOutsideHighscore")]
	[InlineData("LicheMasterPressed", "InsidePressed", "licheMasterInsideHighscore")]
	public void HighScoresAreKeptPerModeAndMap(string mode, string map, string field)
	{
		BuyUpgrade();
		Press("SetSceneAsUrban", mode);
		if (map != null) Press(map);
		game.Wait(0.2f);
		// 40 points and a loss of 200 life end the game once start is pressed. Summing every high
		// score field then shows that the 40 went to this mode and map alone.
		Level.AddPoints(40);
		Level.TakeLife(200);
		Press("StartGamePressed");
		game.Wait(3.2f);
		FieldInfo best = typeof(Manager).GetField(field);
		Assert.Equal(40, best.GetValue(Manager.Instance()));
		Assert.Equal(40, typeof(Manager).GetFields().Where(f => f.Name.EndsWith("ighscore") || f.Name.EndsWith("ighScore")).Sum(f => (int)f.GetValue(Manager.Instance())));
	}

	[Fact]
	public void AHigherSavedScoreStays()
	{
		// The saved 1000 is above the 40 scored, so it must survive the game's end.
		Saved("outsideHighscore 1000");
		Choose("SetSceneAsUrban", "LastStandPressed", "OutsidePressed");
		Level.AddPoints(40);
		Level.TakeLife(200);
		Press("StartGamePressed");
		game.Wait(3.2f);
		Assert.Equal(1000, Manager.Instance().outsideHighscore);
	}

	[Theory]
	[InlineData(false, "SetSceneAsShopping")]
	[InlineData(false, "SetSceneAsGraveyard")]
	[InlineData(true, "GnomefieldPressed")]
	[InlineData(true, "LicheMasterPressed")]
	[InlineData(false, "SetWeaponHUDAsNano")]
	public void LockedChoicesAskForThePurchaseWhileUnpaid(bool onGameTypes, string handler)
	{
		// While unpaid, each locked choice opens the purchase panel and leaves the manager at
		// scene 1, game type 0 and weapon HUD 1.
		game.Wait(5.5f);
		Press("PlayPressed");
		if (onGameTypes) Press("SetSceneAsUrban");
		Press("ToggleArmory");
		game.Wait(0.5f);
		Press(handler);
		Assert.Contains("panel in: purchaseUpgrade1Panel", Screen);
		Assert.Contains(onGameTypes ? "panel: Game Type Select Panel" : "panel: Scene Select Panel", Screen);
		Assert.Equal(1, Manager.Instance().GetScene());
		Assert.Equal(0, Manager.Instance().GetGameType());
		Assert.Equal(1, Manager.Instance().GetWeaponHUD());
	}

	[Fact]
	public void RestoreFindsOnlyAPurchaseMade()
	{
		game.Wait(5.5f);
		// Restore reports no purchase until upgrade1 is in IABAndroid.owned; after that, the same
		// press succeeds and marks the upgrade as bought.
		Press("RestorePurchasePressed");
		game.Wait(1.1f);
		Assert.Contains("text errorText: No purchase to restore", Screen);
		Press("FailedOKPressed");
		IABAndroid.owned.Add("upgrade1");
		Press("RestorePurchasePressed");
		game.Wait(1.1f);
		Assert.Contains("panel in: successPurchasePanel", Screen);
		Assert.True(Manager.Instance().GetIsUpdateOnePurchased());
	}

	[Fact]
	public void ACancelledPurchaseClosesThePanels()
	{
		// A cancelled answer closes every panel and leaves the upgrade unbought.
		IABAndroid.answer = IABAndroid.Answer.Cancelled;
		game.Wait(5.5f);
		Press("PlayPressed", "SetSceneAsShopping", "PurchaseUpgradeOne");
		game.Wait(1.1f);
		Assert.DoesNotContain("panel in:", Screen);
		Assert.False(Manager.Instance().GetIsUpdateOnePurchased());
	}

	[Fact]
	public void OkChoosesTheItemScrolledTo()
	{
		game.Wait(5.5f);
		Press("PlayPressed");
		// OK takes whichever item each list was scrolled to: index 1 in the game and level lists
		// gives game type 1 and level 2.
		game.Scroll("sceneSelectList", 0);
		Press("OKButtonPressed");
		Assert.Contains("panel: Game Type Select Panel", Screen);
		game.Scroll("gameSelectList", 1);
		Press("OKButtonPressed");
		Assert.Contains("panel: Level Select Panel", Screen);
		Assert.Equal(1, Manager.Instance().GetGameType());
		game.Scroll("levelSelectList", 1);
		Press("OKButtonPressed");
		game.Wait(0.2f);
		Assert.Equal(2, Level.GetLevel());
	}

	[Fact]
	public void ADogMadeWhenThePoolIsEmptyWandersInTheSameBounds()
	{
		PlayLevel("SetSceneAsUrban", "SurvivalPressed");
		// GenerateDoggyZombie is private to GameManager, so it is called by reflection three
		// times. The third dog must share the first dog's bounds, and its target must lie within x
		// -384 to 384 and y -160 to 256.
		MethodInfo generate = typeof(GameManager).GetMethod("GenerateDoggyZombie", BindingFlags.Instance | BindingFlags.NonPublic);
		for (int i = 0; i < 3; i++) generate.Invoke(Level, null);
		IList<DoggyController> dogs = Field<IList<DoggyController>>(Level, "doggyZombieActiveList");
		foreach (string bound in new[] { "maxHoriz", "minHoriz", "maxHeight", "minHeight" })
		{
			Assert.Equal(Field<int>(dogs[0], bound), Field<int>(dogs[2], bound));
		}
		Vector3 target = Field<Vector3>(dogs[2], "targetPos");
		Assert.InRange(target.x, -384f, 384f);
		Assert.InRange(target.y, -160f, 256f);
	}
}
