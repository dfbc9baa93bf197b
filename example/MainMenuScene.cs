// The "Main Menu" scene, built in code: splash and menu panels, scroll lists, the purchase,
// restore, quit and armory panels, the loading screen, the collections screen and the
// billing listener.
using System.Linq;
using UnityEngine;
using static SceneTools;

static partial class Scenes
{
	public static void Register()
	{
		Host.Register("Main Menu", BuildMainMenu);
		Host.Register("Outside Level 1", BuildLevel);
	}

	static void BuildMainMenu()
	{
		// With the stub camera's mapping at x = y = 0, the screen centre (480, 320) lands on world
		// (0, 0), so the menu objects below sit around the origin.
		Obj("mainCamera", null, 0f, 0f, -500f).AddComponent<Camera>();
		GameObject menuObject = Obj("MainMenuController", null);
		MainMenuController menu = menuObject.AddComponent<MainMenuController>();
		Transform root = menuObject.transform;

		// The panel manager has to exist before any Panel call, because Panel appends each new
		// panel to its panels array.
		menu.panelManager = Child<UIPanelManager>(root, "Panel Manager");
		Transform zendenor = Panel(menu.panelManager, "Zendenor Splash Panel");
		Transform splash = Panel(menu.panelManager, "Zombie Juice Splash Panel");
		Transform main = Panel(menu.panelManager, "MainMenuPanel");
		Transform scenes = Panel(menu.panelManager, "Scene Select Panel");
		Transform gameTypes = Panel(menu.panelManager, "Game Type Select Panel");
		Transform levels = Panel(menu.panelManager, "Level Select Panel");
		Transform collections = Panel(menu.panelManager, "Collections Panel");
		// Comes after every Panel call because BringIn finds a panel by name in the panels array;
		// called earlier, the search would find nothing and leave no current panel.
		menu.panelManager.BringIn("Zendenor Splash Panel");

		// Buttons names each button object after the method it calls and places all of them at the
		// parent's origin, so both splash screens call ScreenPressed on the menu when tapped.
		Buttons(zendenor, menu, "ScreenPressed");
		Buttons(splash, menu, "ScreenPressed");

		menu.rankText = Text(main, "rankText", "", 0f, 200f);
		menu.logo = Child<UIButton>(main, "logo");
		menu.animatedLogo = Child<UIButton>(main, "animatedLogo");
		menu.openFeintButtonOnSprite = Child<PackedSprite>(main, "openFeintButtonOnSprite");
		// Only the "off" sprite shows at first; the "on" sprite starts hidden.
		menu.openFeintButtonOnSprite.Hide(true);
		menu.openFeintButtonOffSprite = Child<PackedSprite>(main, "openFeintButtonOffSprite");
		Buttons(main, menu, "PlayPressed", "OpenFeintPressed", "RestorePurchasePressed");

		menu.sceneSelectList = Child<UIScrollList>(scenes, "sceneSelectList");
		menu.shoppingSceneLocked = Child<PackedSprite>(scenes, "shoppingSceneLocked");
		menu.graveyardLocked = Child<PackedSprite>(scenes, "graveyardLocked");
		// The OK, Back and armory buttons are made again on each select panel, with the same
		// method names, so every panel can move on, go back or open the armory.
		Buttons(scenes, menu, "SetSceneAsUrban", "SetSceneAsShopping", "SetSceneAsGraveyard", "OKButtonPressed", "BackButtonPressed", "ToggleArmory");

		menu.gameSelectList = Child<UIScrollList>(gameTypes, "gameSelectList");
		menu.gnomefieldLocked = Child<PackedSprite>(gameTypes, "gnomefieldLocked");
		menu.licheMasterLocked = Child<PackedSprite>(gameTypes, "licheMasterLocked");
		Buttons(gameTypes, menu, "SurvivalPressed", "LastStandPressed", "GnomefieldPressed", "LicheMasterPressed", "OKButtonPressed", "BackButtonPressed", "ToggleArmory");

		menu.levelSelectList = Child<UIScrollList>(levels, "levelSelectList");
		Buttons(levels, menu, "OutsidePressed", "InsidePressed", "OKButtonPressed", "BackButtonPressed", "ToggleArmory");

		// Placed at x 0 inside the collections panel; the returned controller is not kept here.
		BuildCollections(collections, 0f);

		// These bistate panels hang under the root and not under the panel manager, so BringIn by
		// name cannot reach them; each one is brought in or dismissed through its own field on the
		// menu.
		menu.purchaseUpgrade1Panel = Bistate(root, "purchaseUpgrade1Panel");
		Text(menu.purchaseUpgrade1Panel.transform, "offer", "UNLOCK THE MALL, THE GRAVEYARD, OH GNOME!, LIFE HACKER AND NANO WEAPONS", 0f, 100f);
		Buttons(menu.purchaseUpgrade1Panel.transform, menu, "PurchaseUpgradeOne", "DeclineUpgradeOne");
		menu.restorePanel = Bistate(root, "restorePanel");
		menu.restoreResultPanel = Bistate(root, "restoreResultPanel");
		menu.restoreText = Child<SpriteText>(menu.restoreResultPanel.transform, "restoreText");
		Buttons(menu.restoreResultPanel.transform, menu, "RestorePanelOKPressed");
		menu.quitPanel = Bistate(root, "quitPanel");
		Buttons(menu.quitPanel.transform, menu, "YesQuit", "NoQuit");
		menu.connectingPanel = Bistate(root, "connectingPanel");
		Text(menu.connectingPanel.transform, "connecting", "CONNECTING...", 0f, 0f);
		menu.connectingImage = Child<PackedSprite>(menu.connectingPanel.transform, "connectingImage");
		menu.failedPurchasePanel = Bistate(root, "failedPurchasePanel");
		menu.errorText = Child<SpriteText>(menu.failedPurchasePanel.transform, "errorText");
		Buttons(menu.failedPurchasePanel.transform, menu, "FailedOKPressed");
		menu.successPurchasePanel = Bistate(root, "successPurchasePanel");
		Buttons(menu.successPurchasePanel.transform, menu, "PurchaseSuccessOKPressed");

		menu.armory = Bistate(root, "armory");
		Transform armory = menu.armory.transform;
		menu.homewaresOn = Child<PackedSprite>(armory, "homewaresOn");
		menu.nanoHUDOn = Child<PackedSprite>(armory, "nanoHUDOn");
		menu.nanoHUDLocked = Child<PackedSprite>(armory, "nanoHUDLocked");
		menu.armoryArrow = Child<PackedSprite>(armory, "armoryArrow");
		Buttons(armory, menu, "SetWeaponHUDAsHomewares", "SetWeaponHUDAsNano");

		menu.loadingScreenSprite = Child<PackedSprite>(root, "loadingScreenSprite");
		Transform loading = menu.loadingScreenSprite.transform;
		// The five loading lines stand 50 units apart, from y 100 at the top down to -100.
		menu.loadingLine1 = Child<SpriteText>(loading, "loadingLine1", 0f, 100f);
		menu.loadingLine2 = Child<SpriteText>(loading, "loadingLine2", 0f, 50f);
		menu.loadingLine3 = Child<SpriteText>(loading, "loadingLine3", 0f, 0f);
		menu.loadingLine4 = Child<SpriteText>(loading, "loadingLine4", 0f, -50f);
		menu.loadingLine5 = Child<SpriteText>(loading, "loadingLine5", 0f, -100f);
		// Runs last on purpose: Fill creates objects only for public fields that are still null,
		// so every field set above, such as rankText or loadingLine1, keeps its object and only
		// the rest get a fresh one named after the field.
		Fill(menu, root);

		// A root object with no parent, kept apart from the menu tree; it is linked to the menu
		// only through its menu field.
		Child<BillingListener>(null, "Billing Listener").menu = menu;
	}

	static Transform Panel(UIPanelManager manager, string name)
	{
		UIPanelBase panel = Child<UIPanelBase>(manager.transform, name);
		// Panels are registered in the order they are created, and each call builds a new array
		// one longer than the last.
		manager.panels = manager.panels.Append(panel).ToArray();
		return panel.transform;
	}

	static UIBistateInteractivePanel Bistate(Transform parent, string name)
	{
		return Child<UIBistateInteractivePanel>(parent, name);
	}

	// A collections screen: nineteen coins (each a button that shows its medallion), twenty
	// medallions, the rank title, and the leaderboard button.
	static CollectionsController BuildCollections(Transform parent, float x)
	{
		GameObject screen = Obj("Collections", parent, x, 0f, 0f);
		CollectionsController collections = screen.AddComponent<CollectionsController>();
		// The shine template is made at the root with no parent and is handed to Prefab, so the
		// controller gets the prefab and not the template itself.
		GameObject shine = Obj("shine", null);
		Sprite(shine, Anim("Shine", 0, 0.3f, false));
		collections.shine = Prefab(shine);
		// The loop runs to 20 so that every logo is made, while the coin step is skipped on the
		// last pass: 19 coins and 20 logos.
		for (int i = 1; i <= 20; i++)
		{
			if (i < 20)
			{
				// The coins form a grid five wide, 120 apart across and 100 apart down, with
				// integer division picking the row; for coin 7, (6 % 5) gives x = -400 + 120 =
				// -280 and 6 / 5 gives y = 150 - 100 = 50.
				PackedSprite coin = Child<PackedSprite>(screen.transform, "coin" + i, -400f + (i - 1) % 5 * 120f, 150f - (i - 1) / 5 * 100f);
				UIButton button = coin.gameObject.AddComponent<UIButton>();
				button.scriptWithMethodToInvoke = collections;
				button.methodToInvoke = "Coin" + i + "Pressed";
				// The field is found by name, so CollectionsController needs a public field coin1
				// to coin19; when a name is missing, GetField gives null and SetValue throws.
				typeof(CollectionsController).GetField("coin" + i).SetValue(collections, coin);
			}
			// All twenty logos share the spot (300, 0), with the rank text below them at (300,
			// -150).
			typeof(CollectionsController).GetField("logo" + i).SetValue(collections, Child<PackedSprite>(screen.transform, "logo" + i, 300f, 0f));
		}
		collections.rankText = Text(screen.transform, "collectionsRankText", "", 300f, -150f);
		Buttons(screen.transform, collections, "LaunchOpenfeint");
		return collections;
	}
}
