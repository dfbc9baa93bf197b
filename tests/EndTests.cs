/*
 * Checks the end of a round and what is kept afterwards. ScoreAndLose plays a Freakout outside
 * round to a score of 53 and a loss, and most facts build on it: the end screen and its saved high
 * score, replay and the way back to the menu, and the saved totals after Restart. One fact sets a
 * saved kill total instead and checks which medallions the collections panel shows for it.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Game over and the end screen, replay and menu, collections, progress across runs.
public class EndTests : Play
{
	// Freakout outside: three zombies in one swipe (3 points and 50 for the combo), then overrun.
	void ScoreAndLose()
	{
		PlayLevel("SetSceneAsUrban", "LastStandPressed", "OutsidePressed");
		LineUp(3, -100f);
		game.Swipe(380f, 630f, 380f, 10f);
		// Waits frame by frame until the level sets endGame, capped at 600 frames so a round that
		// never ends cannot hang the test.
		for (int i = 0; i < 600 && !Field<bool>(Level, "endGame"); i++) game.Wait(Session.FrameTime);
		Press("PressedQuickEnd");
		game.Wait(0.5f);
	}

	[Fact]
	public void GameOverSavesAndShowsTheEndScreen()
	{
		// Console output is captured so the high score report printed at game over can be checked.
		TextWriter console = Console.Out;
		StringWriter printed = new StringWriter();
		Console.SetOut(printed);
		try
		{
			ScoreAndLose();
		}
		finally
		{
			// Restored in finally so that later tests write to the real console even if
			// ScoreAndLose throws.
			Console.SetOut(console);
		}
		Assert.Contains("text gameTypeText: FREAKOUT!: OUTSIDE", Screen);
		Assert.Contains("text rankUpText: RANK UP!", Screen);
		// The score and best texts are checked only after SkipCountUp has been pressed.
		Press("SkipCountUp");
		game.Wait(0.1f);
		Assert.Contains("text scoreText: S C O R E : 53", Screen);
		Assert.Contains("text highScoreText: B E S T : 53", Screen);
		Assert.Contains("text killCountText: TOTAL ZOMBIES JUICED 3", Screen);
		Assert.Contains("text currentKillText: ZOMBIES JUICED THIS ROUND 3", Screen);
		Assert.Contains("OpenFeint: zombiejuice.freakout.outside best 53", printed.ToString());
		Assert.Equal(53, Manager.Instance().outsideHighscore);
	}

	[Fact]
	public void ReplayStartsOverAndMenuGoesBack()
	{
		ScoreAndLose();
		Press("ResetLevel");
		game.Wait(0.1f);
		Assert.Contains("text tapText: TAP TO START", Screen);
		Assert.Contains("text scoreText: 0", Screen);
		Assert.Contains("text normalLifeText: 99", Screen);
		Press("StartGamePressed");
		game.Wait(3.1f);
		Assert.False(Level.GetIsPaused());
		Next("Zombie", 5f);

		for (int i = 0; i < 600 && !Field<bool>(Level, "endGame"); i++) game.Wait(Session.FrameTime);
		Press("PressedQuickEnd");
		game.Wait(0.5f);
		Press("MenuButtonPressed");
		game.Wait(0.1f);
		Assert.Contains("scene: Main Menu", Screen);
		Assert.Contains("panel: MainMenuPanel", Screen);
	}

	[Fact]
	public void CollectionsShowTheMedallionsOfTheRank()
	{
		// 600 saved kills: the fourth medallion shows and the fifth stays hidden, and pressing the
		// fifth shows its 1000-kill goal instead of a rank.
		Saved("totalZombieKills 600");
		game.Wait(5.5f);
		Press("OpenFeintPressed");
		Assert.Contains("panel: Collections Panel", Screen);
		Assert.Contains("text collectionsRankText: NOSY NEIGHBOUR", Screen);
		// First throws if no object carries a CollectionsController, which fails the test.
		CollectionsController collections = Host.Objects.Select(o => o.GetComponent<CollectionsController>()).First(c => c != null);
		Assert.False(collections.coin4.IsHidden());
		Assert.True(collections.coin5.IsHidden());
		Press("Coin5Pressed");
		Assert.Contains("text collectionsRankText: KILL 1000 ZOMBIES", Screen);
		Press("Coin2Pressed");
		Assert.Contains("text collectionsRankText: TRAINEE", Screen);
		Assert.False(collections.logo2.IsHidden());
	}

	[Fact]
	public void ProgressIsThereAfterARestart()
	{
		BuyUpgrade();
		Press("ToggleArmory", "SetWeaponHUDAsNano");
		game.Wait(5.5f);
		Restart();
		ScoreAndLose();
		Restart();
		Assert.Equal(53, Manager.Instance().outsideHighscore);
		// Three kills in total, because ScoreAndLose runs only once between the two Restart calls.
		Assert.Equal(3, Manager.Instance().GetTotalZombieKills());
		Assert.True(Manager.Instance().GetIsUpdateOnePurchased());
		// 2 is what the weapon HUD reads back after SetWeaponHUDAsNano was pressed before the
		// first restart.
		Assert.Equal(2, Manager.Instance().GetWeaponHUD());
		game.Wait(5.5f);
		Assert.Contains("text rankText: TRAINEE", Screen);
	}
}
