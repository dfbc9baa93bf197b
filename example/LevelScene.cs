// The "Outside Level 1" scene, built in code: the cameras, the GameManager with every prefab its
// managers instantiate, the six level roots with their defences and scenery, the three HUDs,
// the trail, the end screen and its collections screen.
using UnityEngine;
using static SceneTools;

static partial class Scenes
{
	/// <summary>
	/// Each builder writes its results into fields on the level manager. The trail is built before
	/// the level roots because BuildLevelRoots hands the graveyard spear traps to it.
	/// </summary>
	static void BuildLevel()
	{
		// The HUD camera comes first, so that the main camera is the second one (BulletController).
		Camera hudCamera = Obj("HUDCamera", null, -1239.398f, 1044.901f, 48.25347f).AddComponent<Camera>();
		// The same camera goes to both the manager and the trail, so both work with one view.
		Camera mainCamera = Obj("mainCamera", null, 0f, 0f, -500f).AddComponent<Camera>();
		// The outside level roots are later parented under this camera, and the inside roots under
		// the inside camera, which places them 2000 higher.
		Camera background = Obj("BackgroundCamera", null).AddComponent<Camera>();
		Camera inside = Obj("InsideBackgroundCamera", null, 0f, 2000f, 0f).AddComponent<Camera>();

		// The name must stay "GameManager", because CountdownController finds this object through
		// GameObject.Find with that name.
		GameObject managerObject = Obj("GameManager", null);
		OutsideLevel1Manager game = managerObject.AddComponent<OutsideLevel1Manager>();
		game.mainCamera = mainCamera;
		game.HUDCamera = hudCamera;
		game.BackgroundCamera = background;
		game.InsideBackgroundCamera = inside;

		TrailController trail = BuildTrail(game, mainCamera);
		BuildLevelRoots(game, trail, background.transform, inside.transform);
		BuildHuds(game);
		BuildEnemies(game);
		BuildWords(game);
		// The end screen goes last among the builders; it sets the manager's endScreenManager.
		BuildEndScreen(game);

		// Countdown returns a plain object, which is made into a prefab here; its SpriteText hides
		// itself in Start.
		game.countdownPrefab = Prefab(Countdown());
		game.bossWarningObject = Obj("bossWarning", null, -1000f, 0f, 4f);
		game.bossWarningObject.AddComponent<PackedSprite>();
		game.bossWarningObject.AddComponent<BossWarningScript>();
		game.endGameZombie = EndGameZombie();
		// The pause screen waits at x 1800, with a PlayButtonPressed button at its own origin.
		game.pauseScreen = Child<PackedSprite>(null, "pauseScreen", 1800f, 0f);
		Buttons(game.pauseScreen.transform, game, "PlayButtonPressed");
		game.fadeInScreen = Obj("fadeInScreen", null, -1240f, 1045.749f, 51.84842f).AddComponent<PackedSprite>();
		// Both fade screens start hidden.
		game.fadeInScreen.Hide(true);
		game.survivalFadeIn = Obj("survivalFadeIn", null, -1240f, 399.2531f, 51.8484f).AddComponent<PackedSprite>();
		game.survivalFadeIn.Hide(true);
		game.screenDarkener = Obj("screenDarkener", null, 1324.603f, 0f, 3.1f).AddComponent<PackedSprite>();
		game.scoreText = Text(null, "scoreText", "0", -400f, 280f);
		game.timeText = Text(null, "timeText", "", 381.7f, 206.1119f);
		game.tapText = Text(null, "tapText", "TAP TO START", 0f, 0f);
		Button(null, game, "StartGamePressed", 0f, -100f);
		Button(null, game, "PauseButtonPressed", 440f, 290f);
		Button(null, game, "PressedQuickEnd", 0f, -250f);
		// Fill runs after every explicit assignment because it only creates objects for sprite,
		// text, sound and button fields that are still null. Fields set above, such as scoreText
		// and fadeInScreen, keep their objects.
		Fill(game, managerObject.transform);
		// Fill is never run on the trail, so its slice sounds are added by hand.
		trail.slice1 = Child<AudioSource>(trail.transform, "slice1");
		trail.slice2 = Child<AudioSource>(trail.transform, "slice2");
	}

	/// <summary>
	/// The z position copies y, so a defence's depth follows its height. For example, the bed at y
	/// 75 sits at z 75.
	/// </summary>
	static GameObject Defence<T>(GameObject level, string name, float x, float y, float width, float height) where T : DefenceScript, new()
	{
		GameObject defence = Obj(name, level.transform, x, y, y);
		// The tag is what marks the object as a defence; the controller type alone does not.
		defence.tag = "Defence";
		defence.AddComponent<T>();
		Box(defence, width, height);
		return defence;
	}

	// The outside roots hang under the background camera and the inside ones under the inside
	// camera: the managers move a camera away with the level it shows.
	static void BuildLevelRoots(OutsideLevel1Manager game, TrailController trail, Transform outside, Transform inside)
	{
		// Every outside root gets its defence at x 380 with a 40 by 700 box. Every inside root
		// gets its defence at 25, 75 with a 120 by 120 box.
		game.outsideOriginalLevel = Obj("outsideOriginalLevel", outside);
		game.fenceObject = Defence<FenceController>(game.outsideOriginalLevel, "fence", 380f, 0f, 40f, 700f);
		game.outsideMall = Obj("outsideMall", outside);
		game.shopFront = Defence<ShopFrontController>(game.outsideMall, "shopFront", 380f, 0f, 40f, 700f);
		game.outsideGraveyard = Obj("outsideGraveyard", outside);
		game.graveyardGate = Defence<GraveyardGateController>(game.outsideGraveyard, "graveyardGate", 380f, 0f, 40f, 700f);
		game.graveyardTree = Child<GraveyardTreeScript>(game.outsideGraveyard.transform, "graveyardTree");
		// The tree's start and end points differ only in x, from -300 to -200, at the same y and
		// z.
		game.graveyardTree.startPos = new Vector3(-300f, 250f, 250f);
		game.graveyardTree.endPos = new Vector3(-200f, 250f, 250f);
		game.graveyardTree.moveSpeed = 20f;
		// The spears hang under the graveyard root but are stored on the trail, not on the
		// manager.
		trail.spearOne = SpearTrap(game.outsideGraveyard, "spearOne", 100f);
		trail.spearTwo = SpearTrap(game.outsideGraveyard, "spearTwo", -100f);

		game.insideOriginalLevel = Obj("insideOriginalLevel", inside);
		game.bedObject = Defence<BedController>(game.insideOriginalLevel, "bed", 25f, 75f, 120f, 120f);
		game.insideMall = Obj("insideMall", inside);
		game.counterObj = Defence<CounterController>(game.insideMall, "counter", 25f, 75f, 120f, 120f);
		game.insideGraveyard = Obj("insideGraveyard", inside);
		game.sarcophagusObject = Defence<SarcophagusController>(game.insideGraveyard, "sarcophagus", 25f, 75f, 120f, 120f);
	}

	// A spear that thrusts to the right when the blade hits its trigger, just left of it.
	static SpearScript SpearTrap(GameObject level, string name, float y)
	{
		// The spear's 200-wide box spans x -300 to -100. The trigger at -330 is 60 wide and spans
		// -360 to -300, so it meets the spear's left end.
		SpearScript spear = Child<SpearScript>(level.transform, name, -200f, y);
		Box(spear.gameObject, 200f, 30f);
		SpearTrigger trigger = Child<SpearTrigger>(level.transform, name + "Trigger", -330f, y);
		// Both the tag and the spear link are set here, and the trigger reports to its own spear.
		trigger.gameObject.tag = "SpearTrigger";
		trigger.spear = spear;
		Box(trigger.gameObject, 60f, 60f);
		return spear;
	}

	// The neighbour's dog: 0 wander, 1 turning, 2 run, 3 attack, 4 death.
	static GameObject Doggy()
	{
		GameObject dog = Obj("doggy", null);
		// "Doggy" is one of the tags Session lists as an enemy.
		dog.tag = "Doggy";
		Sprite(dog, Anim("Wander", 0, 0.5f, true), Anim("Transform", 1, 0.5f, false), Anim("Run", 2, 0.4f, true),
			Anim("Attack", 3, 0.5f, true), Anim("Death", 4, 0.5f, false));
		dog.AddComponent<DoggyController>();
		Box(dog, 60f, 50f);
		// Unlike the zombies, the dog is built outside Zombie<T>, with its own tag, five
		// animations and a 60 by 50 box.
		return Prefab(dog);
	}

	/// <summary>
	/// The countdown is returned as a live object; BuildLevel is the one that turns it into a
	/// prefab.
	/// </summary>
	static GameObject Countdown()
	{
		GameObject count = Obj("countdown", null, 0f, 100f, 0f);
		count.AddComponent<SpriteText>();
		count.AddComponent<CountdownController>();
		return count;
	}

	/// <summary>
	/// This zombie is returned unprefabbed and assigned straight to the manager as a scene object.
	/// </summary>
	static GameObject EndGameZombie()
	{
		GameObject zombie = Obj("endGameZombie", null, -136.9973f, -631.0509f, 3f);
		Sprite(zombie, Anim("Time Up", 0, 1f, true), Anim("Overrun", 1, 1f, true));
		zombie.AddComponent<EndGameZombieController>();
		return zombie;
	}

	// The weapon buttons are spaced so that the blood bar reaches each in turn.
	static void BuildHuds(OutsideLevel1Manager game)
	{
		// All three HUDs share the position -108, -280, 10, so they overlap.
		game.HUD = Obj("HUD", null, -108.0331f, -280.0103f, 10f);
		Transform hud = game.HUD.transform;
		// The buttons sit at x -150, -50, 50, 200 and 350, so the gaps run 100, 100, 150, 150.
		game.macheteButton = Child<UIStateToggleBtn>(hud, "macheteButton", -150f, 0f);
		game.gnomeButton = Child<UIStateToggleBtn>(hud, "gnomeButton", -50f, 0f);
		game.gunButton = Child<UIStateToggleBtn>(hud, "gunButton", 50f, 0f);
		game.mowerButton = Child<UIStateToggleBtn>(hud, "mowerButton", 200f, 0f);
		game.nukeButton = Child<UIStateToggleBtn>(hud, "nukeButton", 350f, 0f);
		// The blood decal sits 40 above the first button's x of -150.
		game.normalBloodDecal = Obj("normalBloodDecal", hud, -150f, 40f, 0f);
		game.normalLifeText = Child<SpriteText>(hud, "normalLifeText");
		game.healthSymbol = Child<PackedSprite>(hud, "healthSymbol", 300f, 270f);

		game.nanoHUD = Obj("nanoHUD", null, -108.0331f, -280.0103f, 10f);
		Transform nano = game.nanoHUD.transform;
		game.laserSwordButton = Child<UIStateToggleBtn>(nano, "laserSwordButton", -150f, 0f);
		game.laserGateButton = Child<UIStateToggleBtn>(nano, "laserGateButton", -50f, 0f);
		game.turretButton = Child<UIStateToggleBtn>(nano, "turretButton", 50f, 0f);
		game.beamCannonButton = Child<UIStateToggleBtn>(nano, "beamCannonButton", 200f, 0f);
		game.bombButton = Child<UIStateToggleBtn>(nano, "bombButton", 350f, 0f);
		game.nanoBloodDecal = Obj("nanoBloodDecal", nano, -150f, 40f, 0f);
		game.nanoLifeText = Child<SpriteText>(nano, "nanoLifeText");

		game.GnomefieldHUD = Obj("GnomefieldHUD", null, -108.0331f, -280.0103f, 10f);
		Transform gnomes = game.GnomefieldHUD.transform;
		// The Gnomefield HUD has no button at -150, so its buttons begin at -50, while its decal
		// still sits at -150.
		game.gnomeButtonTwo = Child<UIStateToggleBtn>(gnomes, "gnomeButtonTwo", -50f, 0f);
		game.gnomeButtonThree = Child<UIStateToggleBtn>(gnomes, "gnomeButtonThree", 50f, 0f);
		game.gnomeButtonFour = Child<UIStateToggleBtn>(gnomes, "gnomeButtonFour", 200f, 0f);
		game.gnomeButtonFive = Child<UIStateToggleBtn>(gnomes, "gnomeButtonFive", 350f, 0f);
		game.gnomeFieldBloodDecal = Obj("gnomeFieldBloodDecal", gnomes, -150f, 40f, 0f);
		game.gnomefieldLifeText = Child<SpriteText>(gnomes, "gnomefieldLifeText");
	}

	// A zombie: tag, sprite (0 run, 1 death, 2 attack), its controller, death sound, collider,
	// and the cannon-hit sprite.
	static GameObject Zombie<T>(string name) where T : ZombieController, new()
	{
		// Every zombie type gets the same tag, animations, sound and 60 by 120 box; only the
		// controller type differs.
		GameObject zombie = Obj(name, null);
		zombie.tag = "Zombie";
		Sprite(zombie, Anim("Run", 0, 0.6f, true), Anim("Death", 1, 0.5f, false), Anim("Attack", 2, 0.7f, false));
		// The cannon-hit sprite is a child of the zombie, and the controller holds a reference to
		// it.
		zombie.AddComponent<T>().cannonHit = Sprite(Obj("cannonHit", zombie.transform), Anim("Hit", 0, 0.4f, false));
		zombie.AddComponent<AudioSource>();
		Box(zombie, 60f, 120f);
		return Prefab(zombie);
	}

	static void BuildEnemies(OutsideLevel1Manager game)
	{
		game.genericZombiePrefab = Zombie<GenericZombieController>("genericZombie");
		game.bimboZombiePrefab = Zombie<BimboZombieController>("bimboZombie");
		game.punkZombiePrefab = Zombie<PunkZombieController>("punkZombie");
		game.studentZombiePrefab = Zombie<StudentZombieController>("studentZombie");
		game.fatZombiePrefab = Zombie<FatZombieController>("fatZombie");
		game.fastZombiePrefab = Zombie<FastZombieController>("fastZombie");
		game.doggyZombiePrefab = Doggy();

		// The cat is never stored on the manager; only the granny's catPrefab holds it.
		GameObject cat = Obj("cat", null);
		cat.tag = "Cat";
		Sprite(cat, Anim("Die", 0, 0.4f, false));
		cat.AddComponent<CatController>();
		Box(cat, 40f, 40f);

		GameObject granny = Obj("granny", null);
		granny.tag = "Granny";
		// The granny is built with a SuperSprite, not the PackedSprite the other enemies use.
		Sprite<SuperSprite>(granny, Anim("Walk", 0, 0.8f, true), Anim("Death", 1, 1f, false), Anim("Throw", 2, 0.9f, false));
		GrannyController grannyScript = granny.AddComponent<GrannyController>();
		grannyScript.catPrefab = Prefab(cat);
		grannyScript.cannonHit = Sprite(Obj("cannonHit", granny.transform), Anim("Hit", 0, 0.4f, false));
		// Fill comes after catPrefab and cannonHit are set, so it leaves those two alone.
		Fill(grannyScript, granny.transform);
		Box(granny, 100f, 160f);
		game.grannyZombiePrefab = Prefab(granny);

		GameObject trolley = Obj("trolley", null);
		trolley.tag = "Trolley";
		Sprite(trolley, Anim("Hit", 0, 0.3f, false));
		TrolleyController trolleyScript = trolley.AddComponent<TrolleyController>();
		trolleyScript.explosion = Sprite(Obj("explosion", trolley.transform), Anim("Explode", 0, 0.6f, false));
		// The explosion sprite starts hidden.
		trolleyScript.explosion.Hide(true);
		trolleyScript.explosionPhysics = Obj("explosionPhysics", trolley.transform);
		trolleyScript.explosionPhysics.AddComponent<TrolleyExplosion>();
		// The explosion's 300 by 300 box is much larger than the trolley's own 80 by 80 box.
		Box(trolleyScript.explosionPhysics, 300f, 300f);
		// Fill runs after the explosion fields are set, so it skips them.
		Fill(trolleyScript, trolley.transform);
		Box(trolley, 80f, 80f);
		game.trolleyPrefab = Prefab(trolley);

		// The arguments are low y, high y, speed and spin. This object moves within y -300 to -250
		// at speed 400 and does not rotate.
		game.paralaxObjectPrefab = Crossing<ParalaxForegroundScript>("paralaxObject", -300f, -250f, 400f, 0f);
		game.paralaxObjectPrefab2 = Crossing<ParalaxForegroundScript>("paralaxObject2", -250f, -150f, 250f, 0f);
		game.litter1Prefab = Crossing<LitterScript>("litter1", -300f, 300f, 300f, 90f);
		game.litter2Prefab = Crossing<LitterScript>("litter2", -300f, 300f, 350f, -120f);
		game.litter3Prefab = Crossing<LitterScript>("litter3", -300f, 300f, 250f, 60f);
		// The fog does not use Crossing: it starts at x -470 to -400, ends at 600 to 700, has no
		// PackedSprite and gets no rotateSpeed.
		GameObject fog = Obj("graveyardFog", null);
		GraveyardParalaxScript drift = fog.AddComponent<GraveyardParalaxScript>();
		drift.minStartX = -470f; drift.maxStartX = -400f; drift.minStartY = -250f; drift.maxStartY = 250f;
		drift.minEndX = 600f; drift.maxEndX = 700f; drift.minEndY = -250f; drift.maxEndY = 250f;
		drift.moveSpeed = 150f;
		game.graveyardFog = Prefab(fog);
	}

	// Scenery that crosses the screen from left to right, between two heights.
	static GameObject Crossing<T>(string name, float low, float high, float speed, float spin) where T : LitterScript, new()
	{
		// The same height band serves for both the start and the end, so an item can finish at a
		// different height within that band.
		GameObject o = Obj(name, null);
		o.AddComponent<PackedSprite>();
		T crossing = o.AddComponent<T>();
		crossing.minStartX = -700f; crossing.maxStartX = -600f; crossing.minStartY = low; crossing.maxStartY = high;
		crossing.minEndX = 700f; crossing.maxEndX = 800f; crossing.minEndY = low; crossing.maxEndY = high;
		crossing.moveSpeed = speed;
		crossing.rotateSpeed = spin;
		return Prefab(o);
	}

	/// <summary>
	/// The object's name is the word itself; Session prints that name with "(Clone)" removed.
	/// </summary>
	static GameObject Word<T>(string name) where T : ComboWordController, new()
	{
		GameObject word = Obj(name, null);
		word.AddComponent<PackedSprite>();
		word.AddComponent<T>();
		return Prefab(word);
	}

	static void BuildWords(OutsideLevel1Manager game)
	{
		game.juicyPrefab = Word<JuicyController>("JUICY!");
		game.groovyPrefab = Word<GroovyController>("GROOVY!");
		game.graveyardPrefab = Word<GraveyardController>("GRAVEYARD!");
		game.packKillPrefab = Word<PackKillController>("PACK KILL!");
		game.monsterMashPrefab = Word<MonsterMashController>("MONSTER MASH!");
		game.slaughterhousePrefab = Word<SlaughterhouseController>("SLAUGHTERHOUSE!");
		game.siikDadPrefab = Word<SiikDadController>("SIIK DAD!");
	}
}
