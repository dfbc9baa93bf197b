/*
 * Drives a fresh session through the start of the program: the timed splash panels, the menu
 * choices that load a level, the upgrade purchase, the armory choice kept across a restart, the
 * back-key quit question and the program's entry point fed by a console script. Each test reads
 * the text that Screen renders, moves time on with game.Wait and presses handlers by name.
 */
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// The start, choosing a game, the purchase, the armory, quitting.
public class MenuTests : Play
{
	[Fact]
	public void StartShowsTheSplashesThenTheMenuWithTheSavedRank()
	{
		Assert.Contains("panel: Zendenor Splash Panel", Screen);
		// The splashes take 3 and then 2.5 seconds, 5.5 in all, which is why later tests wait 5.5
		// seconds before pressing anything.
		game.Wait(3f);
		Assert.Contains("panel: Zombie Juice Splash Panel", Screen);
		game.Wait(2.5f);
		Assert.Contains("panel: MainMenuPanel", Screen);
		Assert.Contains("text rankText: NEWBIE", Screen);

		// A new Manager made by Restart reads the saved kill total, so the rank shown changes from
		// the default.
		Saved("totalZombieKills 250");
		Restart();
		game.Wait(5.5f);
		Assert.Contains("text rankText: GREENTHUMB", Screen);
	}

	[Fact]
	public void ChoicesLoadTheLevelWithThem()
	{
		game.Wait(5.5f);
		Press("PlayPressed");
		Assert.Contains("panel: Scene Select Panel", Screen);
		Press("SetSceneAsUrban", "LastStandPressed");
		Assert.Contains("panel: Level Select Panel", Screen);
		Press("InsidePressed");
		Assert.Matches("text loadingLine[1-5]: ", Screen);
		game.Wait(0.2f);
		Assert.Contains("scene: Outside Level 1", Screen);
		Assert.Equal(1, Level.GetGameType());
		Assert.Equal(2, Level.GetLevel());
		Assert.Contains("text timeText: 90", Screen);
	}

	[Fact]
	public void BuyingEndsUnpaidInTheFailedPanel()
	{
		game.Wait(5.5f);
		Press("PlayPressed", "SetSceneAsShopping");
		Assert.Contains("panel in: purchaseUpgrade1Panel", Screen);
		Press("PurchaseUpgradeOne");
		Assert.Contains("panel in: connectingPanel", Screen);
		// Waiting past a second lets the connecting panel give way to the billing answer, which is
		// unpaid unless a test sets it.
		game.Wait(1.1f);
		Assert.DoesNotContain("connectingPanel", Screen);
		Assert.Contains("panel in: failedPurchasePanel", Screen);
		Assert.Contains("text errorText: Billing is not available", Screen);
		Press("FailedOKPressed");
		Assert.DoesNotContain("panel in:", Screen);
		Assert.False(Manager.Instance().GetIsUpdateOnePurchased());
		Press("SetSceneAsShopping", "DeclineUpgradeOne");
		Assert.DoesNotContain("panel in:", Screen);
		Assert.Contains("panel: Scene Select Panel", Screen);
	}

	[Fact]
	public void ArmoryChoiceIsSaved()
	{
		IABAndroid.answer = IABAndroid.Answer.Paid;
		game.Wait(5.5f);
		Press("PlayPressed", "ToggleArmory");
		game.Wait(0.5f);
		Assert.Contains("panel in: armory", Screen);
		Press("SetWeaponHUDAsNano");
		Assert.Contains("panel in: purchaseUpgrade1Panel", Screen);
		Press("PurchaseUpgradeOne");
		game.Wait(1.1f);
		Assert.Contains("panel in: successPurchasePanel", Screen);
		// The first nano press only opened the purchase panel, so it is pressed again once the
		// upgrade is paid.
		Press("PurchaseSuccessOKPressed", "SetWeaponHUDAsNano");
		Restart();
		Assert.Equal(2, Manager.Instance().GetWeaponHUD());
		Choose("SetSceneAsUrban", "SurvivalPressed");
		Assert.Contains("toggle laserSwordButton: Active", Screen);
	}

	[Fact]
	public void BackKeyAsksBeforeQuitting()
	{
		game.Wait(5.5f);
		game.BackKey();
		Assert.Contains("panel in: quitPanel", Screen);
		Press("NoQuit");
		Assert.DoesNotContain("quitPanel", Screen);
		game.BackKey();
		Press("YesQuit");
		Assert.True(Host.HasQuit);
	}

	[Fact]
	public void TheStartReportsABadNumberAndGoesOn()
	{
		TextReader stdin = Console.In;
		TextWriter stdout = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetIn(new StringReader("wait x\nshow\n"));
		Console.SetOut(output);
		try
		{
			// Main is private and static, so reflection finds it in the assembly that holds
			// Session; the scripted input gives wait a bad number, and the run must still reach
			// the main menu.
			typeof(Session).Assembly.GetType("Program").GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
		}
		finally
		{
			Console.SetIn(stdin);
			Console.SetOut(stdout);
		}
		Assert.Contains("scene: Main Menu", output.ToString());
	}
}
