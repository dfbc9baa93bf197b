// The level's end screen, right of the play area where the main camera pans at the end of a game,
// with its collections screen waiting further right.
using UnityEngine;
using static SceneTools;

static partial class Scenes
{
	static void BuildEndScreen(OutsideLevel1Manager game)
	{
		// The screen has no parent and sits at x 805. Its children use local positions, so the
		// loading screen ends up at x 2805, while the parentless collections screen sits at x
		// 2000.
		GameObject screen = Obj("End Screen", null, 805f, 0f, 0f);
		EndScreenController end = screen.AddComponent<EndScreenController>();
		screen.AddComponent<AudioSource>();
		game.endScreenManager = end;
		Transform t = screen.transform;
		end.gameTypeText = Text(t, "gameTypeText", "", 0f, 250f);
		end.scoreText = Text(t, "scoreText", "", 0f, 150f);
		end.highScoreText = Text(t, "highScoreText", "", 0f, 100f);
		end.highscorePopup = Text(t, "highscorePopup", "NEW HIGH SCORE!", 200f, 150f);
		end.killCountText = Text(t, "killCountText", "", 0f, 0f);
		end.currentKillText = Text(t, "currentKillText", "", 0f, -50f);
		end.rankUpText = Text(t, "rankUpText", "RANK UP!", 0f, -100f);
		end.rankUpText.gameObject.AddComponent<rankUpTextController>();
		end.rankUpSound = Child<AudioSource>(t, "rankUpSound");
		// Replay calls ResetLevel on the level manager, while the other end screen buttons call
		// the end screen controller.
		end.replayButton = Button(t, game, "ResetLevel", -200f, -250f).gameObject;
		end.menuButton = Button(t, end, "MenuButtonPressed", 200f, -250f).gameObject;
		// Buttons puts both of these at 0, 0, so they overlap at the screen's centre.
		Buttons(t, end, "SkipCountUp", "CollectionsButtonPressed");
		end.loadingScreen = Obj("loadingScreen", t, 2000f, 0f, -60f);

		end.collectionsScreen = Obj("collectionsScreen", null, 2000f, 0f, -65f);
		CollectionsController collections = BuildCollections(end.collectionsScreen.transform, 0f);
		// This button sits on the end screen but calls the collections controller, so
		// BuildCollections must run before it.
		end.openFeintButton = Button(t, collections, "LaunchOpenfeint", 0f, -250f).gameObject;
		// The return button hangs on the collections screen itself.
		Button(end.collectionsScreen.transform, end, "CollectionsReturnButtonPressed", 400f, -250f);
	}
}
