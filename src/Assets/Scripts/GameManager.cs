/*
 * Runs one round of a zombie-slashing game. Setup reads the mode, map and scene from the Manager
 * singleton and turns on the matching level art, HUD and cameras. It also pre-builds pools of
 * zombies, dogs, the granny boss, combo words and scenery, so play reuses objects instead of
 * creating them. During play, Generate and Create methods move pooled objects into active lists,
 * Deactivate methods return them, and UpdateAllZombies and UpdateSplattersAndCombos call each
 * active object's PrivateUpdate. Points and blood flow through AddPoints and ChangeBloodLevel;
 * while a combo runs they are held back, and SetComboActive pays them out by tier and decides
 * whether a special weapon stays selected. Pause state is kept both here and in
 * Manager.gamePaused; ResetLevel restarts a paused round in place, and SaveGame writes score,
 * blood and the mode's high score back to Manager.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

/// <summary>
/// Start and Update are empty, so nothing here runs on its own each frame. Setup must run before
/// any other method, because it creates the pools and lists the rest of the class dereferences.
/// </summary>
public class GameManager : MonoBehaviour
{
	protected float zombieCountdown;
	/// <summary>
	/// Kept in step with Manager.Instance().gamePaused by PauseGame and UnpauseGame. Setup and
	/// ResetLevel both leave the round paused, and StartGamePressed acts only while this is true.
	/// </summary>
	protected bool isPaused;
	
	//Zombie prefabs
	public GameObject genericZombiePrefab;
	public GameObject bimboZombiePrefab;
	public GameObject punkZombiePrefab;
	public GameObject fastZombiePrefab;
	public GameObject fatZombiePrefab;
	public GameObject doggyZombiePrefab;
	public GameObject studentZombiePrefab;
	public GameObject grannyZombiePrefab;
	/// <summary>
	/// Parallax scenery used only on level 1. Setup pre-makes four of each, and
	/// GenerateForegroundObject picks one of the two at random.
	/// </summary>
	public GameObject paralaxObjectPrefab, paralaxObjectPrefab2;
	
	//Zombie sounds
	public AudioSource zombieSound1;
	public AudioSource zombieSound2;
	public AudioSource zombieSound3;
	public AudioSource zombieSound4;
	public AudioSource zombieSound5;
	public AudioSource zombieSound6;
	public AudioSource zanZombie;
	public AudioSource howlSound;
	/// <summary>
	/// These four play only from the first switch in PlayRandomZombieSound; zombieSound1 to
	/// zombieSound6 and zanZombie play from the second.
	/// </summary>
	public AudioSource carSound, hornSound, screamSound, ambulanceSound;
	
	//Lists for zombies
	protected IList<ZombieController> genericZombieList;
	/// <summary>
	/// Each pool holds controllers that are not in play. A Generate method moves the first entry
	/// into activeZombies, and the matching Deactivate method moves it back to the end of its pool.
	/// </summary>
	protected IList<ZombieController> bimboZombieList;
	protected IList<ZombieController> punkZombieList;
	protected IList<ZombieController> studentZombieList;
	protected IList<ZombieController> fatZombieList;
	protected IList<ZombieController> fastZombieList;
	/// <summary>
	/// Dogs have their own pool and active list instead of using activeZombies. currentDoggyCount
	/// goes up in GenerateDoggyZombie and down in DeactivateDoggyZombie.
	/// </summary>
	protected IList<DoggyController> doggyZombieList;
	protected IList<ZombieController> fastZombieActiveList;
	protected IList<DoggyController> doggyZombieActiveList;
	
	//Zombie active list
	protected IList<ZombieController> activeZombies;
	
	//Lists for foreground objects
	protected IList<ParalaxForegroundScript> availableForegroundObjects;
	/// <summary>
	/// Setup creates the foreground lists only on level 1, so they stay null on other levels;
	/// GenerateForegroundObject uses them only on level 1.
	/// </summary>
	protected IList<ParalaxForegroundScript> availableForegroundObjects2;
	protected IList<ParalaxForegroundScript> activeForegroundObjects;
	protected IList<ParalaxForegroundScript> activeForegroundObjects2;
	
	//Fog objects
	public GameObject graveyardFog;
	/// <summary>
	/// The fog lists exist only on level 5, where Setup pre-makes eleven fog objects.
	/// </summary>
	protected IList<GraveyardParalaxScript> availableFog;
	protected IList<GraveyardParalaxScript> activeFog;
	
	//Litter prefabs
	public GameObject litter1Prefab;
	public GameObject litter2Prefab;
	public GameObject litter3Prefab;
	
	//Lists for available litter
	//Mall level these are foreground objects that move across the screen
	protected IList<LitterScript> availableLitter1, activeLitter1;
	/// <summary>
	/// The litter lists exist only on level 3, with five of each kind pre-made in Setup.
	/// </summary>
	protected IList<LitterScript> availableLitter2, activeLitter2;
	protected IList<LitterScript> availableLitter3, activeLitter3;
	
	//Granny zombie
	protected GrannyController grannyZombie;
	
	//Machete Button
	public UIStateToggleBtn macheteButton;
	public UIStateToggleBtn gnomeButton;
	public UIStateToggleBtn gunButton;
	public UIStateToggleBtn mowerButton;
	public UIStateToggleBtn nukeButton;
	public UIStateToggleBtn laserSwordButton;
	public UIStateToggleBtn laserGateButton;
	public UIStateToggleBtn turretButton;
	public UIStateToggleBtn beamCannonButton;
	public UIStateToggleBtn bombButton;
	
	/// <summary>
	/// These four extra buttons are wired to SetWeaponAsGnome, and only in the gnome field mode.
	/// </summary>
	public UIStateToggleBtn gnomeButtonTwo;
	public UIStateToggleBtn gnomeButtonThree;
	public UIStateToggleBtn gnomeButtonFour;
	public UIStateToggleBtn gnomeButtonFive;
	
	//Current weapon activation
	protected bool macheteActive;
	/// <summary>
	/// After Setup, after ResetLevel, and after any SetWeaponAs handler that sees the Active state,
	/// exactly one of these five flags is true.
	/// </summary>
	protected bool gnomeActive;
	protected bool gunActive;
	protected bool mowerActive;
	protected bool nukeActive;
	
	//Change weapon active state
	protected bool macheteStateChanged;
	protected bool gnomeStateChanged;
	protected bool gunStateChanged;
	protected bool mowerStateChanged;
	protected bool nukeStateChanged;
	
	//Colours
	protected Color normalColour = new Color(1, 1, 1, 1);
	protected Color red = new Color(1, 0, 0, 1);
	
	//Score text
	public SpriteText scoreText;
	/// <summary>
	/// AddPoints clamps it at zero, ResetLevel sets it back to zero, and SaveGame copies it to
	/// Manager.Instance().score.
	/// </summary>
	protected int currentScore;
	
	//Life text
	protected SpriteText lifeText;
	/// <summary>
	/// Setup picks one of these three as lifeText to match the HUD in use: the gnome field text in
	/// that mode, the nano text for weapon HUD 2, and the normal text otherwise.
	/// </summary>
	public SpriteText normalLifeText;
	public SpriteText gnomefieldLifeText;
	public SpriteText nanoLifeText;
	/// <summary>
	/// TakeLife lowers it and stops at zero. Lich Master rewards in AddToZombieKills and
	/// SetComboActive raise it. Setup and ResetLevel load it from Manager.Instance().life.
	/// </summary>
	protected int currentLife;
	
	//Time text
	public SpriteText timeText;
	/// <summary>
	/// Starts at 90 only in the advanced mode; every other mode hides the time text.
	/// </summary>
	protected float currentTime;
	
	//Blood level
	//The player's blood level represents their current progress towards 
	//advancement. The more blood they have gathered, the easier it is 
	//to advance in level. Zombies splattering onto the players screen
	//will significantly decrease blood level.
	protected float currentBloodLevel;
	/// <summary>
	/// Setup sets this to 540 for weapon HUD 1 or the gnome field. For weapon HUD 2 it is the x
	/// distance from the machete button to the nuke button, plus 25.
	/// </summary>
	protected int maxBloodLevel;
	/// <summary>
	/// Points at whichever of the three decals below matches the HUD chosen in Setup; its x
	/// position follows the blood level.
	/// </summary>
	protected GameObject bloodDecal;
	public GameObject normalBloodDecal;
	public GameObject gnomeFieldBloodDecal;
	public GameObject nanoBloodDecal;
	protected Transform bloodTransform;
	/// <summary>
	/// The decal's position at zero blood. Setup shifts the decal right of it by the loaded blood
	/// level, and RemoveBlood measures weapon thresholds from its x.
	/// </summary>
	protected Vector3 bloodLevelStartPos;
	
	//Weapon button positions
	protected Vector3 machetePosition;
	/// <summary>
	/// Each activation position is bloodLevelStartPos shifted by the weapon button's offset from
	/// the machete button. A weapon therefore needs blood at least equal to that x offset to stay
	/// selected.
	/// </summary>
	protected Vector3 gnomeActivationPos;
	protected Vector3 gunActivationPos;
	protected Vector3 mowerActivationPos;
	protected Vector3 nukeActivationPos;
	
	//Current weapon
	//0 = not in use, 1 = machete, 2 = gnome, 3 = gun, 4 = mower, 5 = nuke
	protected int currentWeapon;
	
	//Trail script
	public GameObject trailObject;
	public GameObject nanoTrail;
	/// <summary>
	/// Found on the parent of trailObject for weapon HUD 1, or of nanoTrail for HUD 2. Blood
	/// particles, splatters, the mower and gnomes are passed to it.
	/// </summary>
	protected TrailController trail;
	
	//Pause and fade in
	public PackedSprite pauseScreen;
	protected float fadeInTime;
	protected float currentFadeInTimer;
	public PackedSprite fadeInScreen;
	public PackedSprite survivalFadeIn;
	
	//Level settings
	protected int level;
	
	//Current scene
	protected int scene;
	
	//Defence script reference
	protected DefenceScript defenceScript;
	
	//The type of map displayed
	public static class MAP_TYPE { public const int MAP_STRAIGHT_LINE = 0; public const int MAP_CENTRE = 1; }
	/// <summary>
	/// Holds a MAP_TYPE constant. Straight line maps give the odd levels 1, 3 and 5, and centre
	/// maps give the even levels 2, 4 and 6.
	/// </summary>
	protected int mapType;
	
	//The type of game the player is playing
	protected int gameType;
	
	//Game variables
	protected bool endGame;
	protected float gameTime;
	
	//Variables that dictate if new enemies can be brought onto the play area
	protected bool grannyMade;
	protected bool muscleMade;
	protected bool doggyMade;
	/// <summary>
	/// Setup sets the dog cap to one and the count to zero; ResetLevel zeroes the count again.
	/// </summary>
	protected int maxLastStandDoggies;
	protected int currentDoggyCount;
	
	//Combo count for boost bar
	protected int comboCount;
	/// <summary>
	/// While comboActive is true, AddPoints counts each scoring call in comboCount and sums the
	/// points in comboPointsTotal. ChangeBloodLevel holds positive blood in comboBloodTotal and
	/// counts those events in bloodZombieCount. SetComboActive(false) pays all of it out.
	/// </summary>
	protected bool comboActive;
	protected int bloodZombieCount;
	protected float comboBloodTotal;
	protected int comboPointsTotal;
	
	//Pack size with how many hound kills on screen
	protected int packSize;
	/// <summary>
	/// KillHound raises houndKills. When a combo ends with houndKills equal to the size set by
	/// SetPackSize, a pack kill bonus is paid. Both values go back to zero whenever houndKills was
	/// above zero.
	/// </summary>
	protected int houndKills;
	
	//Variables for when a combo word is active
	public GameObject juicyPrefab;
	public GameObject groovyPrefab;
	public GameObject packKillPrefab;
	public GameObject monsterMashPrefab;
	public GameObject graveyardPrefab;
	public GameObject siikDadPrefab;
	public GameObject slaughterhousePrefab;
	/// <summary>
	/// Each word kind has a pool of idle words and an active list. A Create method moves a word
	/// from the pool to the active list, or instantiates one when the pool is empty, and the
	/// matching Deactivate method returns it.
	/// </summary>
	private IList<ComboWordController> juicyList;
	private IList<ComboWordController> groovyList;
	private IList<ComboWordController> packKillList;
	private IList<ComboWordController> monsterList;
	private IList<ComboWordController> graveyardList;
	private IList<ComboWordController> siikList;
	private IList<ComboWordController> slaughterList;
	protected IList<ComboWordController> juicyActiveList;
	protected IList<ComboWordController> groovyActiveList;
	protected IList<ComboWordController> packKillActiveList;
	protected IList<ComboWordController> monsterActiveList;
	protected IList<ComboWordController> graveyardActiveList;
	protected IList<ComboWordController> siikActiveList;
	protected IList<ComboWordController> slaughterActiveList;
	/// <summary>
	/// Read from Manager.Instance().survivalHighScore at Setup and at ResetLevel.
	/// </summary>
	protected int topScore;
	
	//Countdown script
	public GameObject countdownPrefab;
	protected CountdownController countdown;
	
	//For pausing the game after a pack kill
	protected float pauseZombieGenerationTime;
	/// <summary>
	/// Setup and ResetLevel set a four second pause length with the pause switched off.
	/// </summary>
	protected float currentPauseZombieGenerationTime;
	protected bool pauseZombieGeneration;
	
	//Variables for handling the generation of granny
	protected float grannyGenerationTimer;
	/// <summary>
	/// Setup and ResetLevel load a thirty second timer with granny creation switched off.
	/// </summary>
	protected float currentGrannyGenTime;
	protected bool doCreateGranny;
	
	//The current weapon for the HUD
	protected int weaponHUD;
	
	//Life and time boost bounce
	public PackedSprite healthSymbol;
	/// <summary>
	/// Shared by BounceSprite. isBouncing blocks a second bounce while one runs, and expand and
	/// contract tell which way the scale is moving.
	/// </summary>
	private float bounceTimer;
	private bool expand;
	private bool contract;
	private bool isBouncing;
	
	//Life countdown for Lich Masters on each spawn
	protected float lifeTimer;
	
	//Bounds for how large the play area goes
	protected int SCREEN_HEIGHT;
	/// <summary>
	/// Screen size in pixels, read once in Setup; the four Calculate methods derive the play area
	/// bounds from it.
	/// </summary>
	protected int SCREEN_WIDTH;
	protected int maxHeight;
	protected int minHeight;
	protected int maxWidth;
	protected int minWidth;
	/// <summary>
	/// Raised by each zombie Generate method except the fast and doggy ones, and lowered by the
	/// matching Deactivate methods, so fast zombies and dogs do not count toward it.
	/// </summary>
	protected int groupSize;
	
	//Previous tick of the gnome kill block size
	protected int previousGnomeKillBlock;
	/// <summary>
	/// Setup sets the block size to 20. Setup and ResetLevel both zero the previous block.
	/// </summary>
	protected int gnomeKillBlockSize;
	
	//Main camera reference
	public Camera mainCamera;
	
	//HUD camera reference
	public Camera HUDCamera;
	
	//Background camera reference
	public Camera BackgroundCamera;
	
	//Inside Background camera
	public Camera InsideBackgroundCamera;
	
	//Machete HUD
	public GameObject HUD;
	
	//Machete HUD
	public GameObject GnomefieldHUD;
	//Nano HUD
	public GameObject nanoHUD;
	
	//End Screen to swap out of survival mode
	public EndScreenController endScreenManager;
	protected bool endScreenActive;
	
	//End Game Time
	protected float currentEndGameTime;
	/// <summary>
	/// endGameTimer is one second, and ResetLevel reloads currentEndGameTime from it.
	/// </summary>
	protected float endGameTimer;
	//The zombie to come on screen at the end of the game
	public GameObject endGameZombie;
	protected EndGameZombieController endGameZombieController;
	protected bool timeUp;
	
	//Hide the tutorials
	protected bool isHidingTutorials;
	public PackedSprite tutorialImage1;
	public PackedSprite tutorialImage2;
	public PackedSprite screenDarkener;
	
	//Tutorial positions
	protected Vector3 tutorial1ScreenPos;
	/// <summary>
	/// On screen and off screen local positions for the two tutorial images and the darkener. Setup
	/// and ResetLevel put all three at their on screen positions.
	/// </summary>
	protected Vector3 tutorial1OffscreenPos;
	protected Vector3 tutorial2ScreenPos;
	protected Vector3 tutorial2OffscreenPos;
	protected Vector3 screenDarkenerScreenPos;
	protected Vector3 screenDarkenerOffscreenPos;
	
	//Fallback bar
	protected Vector3 fallbackScreenPos;
	/// <summary>
	/// ResetLevel moves the survival fade-in to fallbackOffscreenPos.
	/// </summary>
	protected Vector3 fallbackOffscreenPos;
	protected bool slideFallbackScreenOff;
	
	//Boss warning
	public GameObject bossWarningObject;
	protected BossWarningScript bossWarning;
	
	//Allow zombies or doggies to come on screen
	protected bool grannyActive;
	/// <summary>
	/// GenerateGrannyZombie sets grannyActive. DeactivateGranny clears it and also sets
	/// doCreateDogs back to true.
	/// </summary>
	protected bool doCreateDogs;
	
	//Foreground zombie movement timers
	protected float currentForegroundTime;
	/// <summary>
	/// Two second interval; Setup starts the current timer at the full interval.
	/// </summary>
	protected float foregroundTime;
	
	//zombie kills
	protected int currentZombieKills;
	/// <summary>
	/// AddToZombieKills counts these by type code. Codes 4, 5, 7, 8 and 9 each have their own
	/// counter, and every kill of any type adds to currentZombieKills.
	/// </summary>
	protected int currentTraineeKills;
	protected int currentFatKills;
	protected int currentGrannyKills;
	protected int currentCatKills;
	protected int currentDoggyKills;
	
	//How they were killed
	protected int gnomeKills;
	/// <summary>
	/// Weapon codes 2 to 5 each add to one of these counters and reset survivalWithoutSpecialTimer.
	/// </summary>
	protected int gunKills;
	protected int mowerKills;
	protected int gasKills;
	
	//Siik Dad unlock
	protected float survivalWithoutSpecialTimer;
	protected bool threeMinutesWithoutSpecial;
	/// <summary>
	/// Only Setup clears this, so once a ten-hit combo unlocks Siik Dad, later combos skip the
	/// unlock for the rest of the session, ResetLevel included.
	/// </summary>
	protected bool siikDadUnlocked;
	
	//Tap to start the game prefab
	public SpriteText tapText;
	
	//Game colours
	protected bool timeTextSizeChanged;
	protected Color textColour;
	/// <summary>
	/// Normal and red positions for the time text; ResetLevel puts it back at the normal one.
	/// </summary>
	protected Vector3 timeTextPosition, timeTextRedPosition;
	
	//Life text variables
	protected bool lifeTextSizeChanged;
	/// <summary>
	/// Normal and red life text positions for each HUD; ResetLevel restores the normal one for the
	/// HUD in use.
	/// </summary>
	protected Vector3 lifeTextPosition;
	protected Vector3 nanoLifeTextPosition;
	protected Vector3 gnomeHUDlifeTextPosition;
	protected Vector3 lifeTextRedPosition;
	protected Vector3 nanoLifeTextRedPosition;
	protected Vector3 gnomeHUDRedTextPosition;
	
	//For allowing zombies to be generated
	protected bool allowZombieGen;
	
	//Life decrease countdown, for Lich Master
	protected float lifeCountdownTimer;
	
	//Blood countdown timer for gnome field
	protected float bloodCountdownTimer;
	
	public GraveyardTreeScript graveyardTree;
	
	//Street level for outside
	public GameObject outsideOriginalLevel;
	/// <summary>
	/// Outside and inside art for the three scenes. Setup turns all six off, then turns on the pair
	/// for the current scene.
	/// </summary>
	public GameObject insideOriginalLevel;
	public GameObject outsideGraveyard;
	public GameObject insideGraveyard;
	public GameObject outsideMall;
	public GameObject insideMall;
	
	//Trolley prefabs
	public GameObject trolleyPrefab;
	/// <summary>
	/// A trolley exists only on level 3 outside the gnome field, with a twenty second respawn time.
	/// </summary>
	private TrolleyController trolley;
	protected float trolleyRespawnTime;
	protected float currentTrolleyRespawnTime;
	protected bool doCountdownToTrolleyRespawn;
	
	//Laser gate time
	protected bool laserGateRunning;
	
	// Use this for initialization
	void Start ()
    {
    }
	
	// Update is called once per frame
	void Update ()
    {
    }
	
	/// <summary>
	/// Builds the round from Manager state and leaves it paused. All level art and HUD roots are
	/// switched off first, so only the ones chosen below end up active. Order matters here. Mode,
	/// map and scene are read before the level, HUD and cameras are chosen. The screen size is read
	/// before the bounds are computed. The bounds are computed before CreateZombiePool reads
	/// maxHeight and minHeight. Manager.Instance().Setup(level) runs before life is read back.
	/// </summary>
	public virtual void Setup()
    {
		//Position for time and life
		timeTextPosition = new Vector3(381.7f, 206.1119f, 0);
        timeTextRedPosition = new Vector3(381.7f, 190.8205f, 0);
		
		lifeTextPosition = new Vector3(355.8166f, -11.62842f, -6);
        nanoLifeTextPosition = new Vector3(223.0077f, -2.064636f, -6);
        lifeTextRedPosition = new Vector3(365, 12.18481f, -6);
        nanoLifeTextRedPosition = new Vector3(212.5889f, 12.1848f, -6);
        gnomeHUDlifeTextPosition = new Vector3(355.8166f, -11.62842f, -6);
        gnomeHUDRedTextPosition = new Vector3(365, 12.18481f, -6);
		
		//Disable levels
		outsideOriginalLevel.SetActiveRecursively(false);
		insideOriginalLevel.SetActiveRecursively(false);
		outsideGraveyard.SetActiveRecursively(false);
		insideGraveyard.SetActiveRecursively(false);
		outsideMall.SetActiveRecursively(false);
		insideMall.SetActiveRecursively(false);
		
		//Turn off gnomefields
		GnomefieldHUD.SetActiveRecursively(false);
		//Nano HUD Off
		nanoHUD.SetActiveRecursively(false);
		//Machete Off
		HUD.SetActiveRecursively(false);
		
        //Get current game mode from Manager
        gameType = Manager.Instance().GetGameType();
		
		//Get current map from manager
		mapType = Manager.Instance().GetMapType();
        
		//Get current scene
		scene = Manager.Instance().GetScene();
		
		// Scenes 1, 2 and 3 pick the original, mall and graveyard art, and any other scene falls
		// back to the original. Within a scene the straight line map takes the odd level and the
		// centre map the even one; scene 2 on a centre map, for example, gives level 4.
		switch(scene)
		{
			case 1:
				//Enable Original map levels
				outsideOriginalLevel.SetActiveRecursively(true);
				insideOriginalLevel.SetActiveRecursively(true);
				if(mapType == MAP_TYPE.MAP_STRAIGHT_LINE)
				{
					level = 1;	
				}   
				else
				{
					level = 2;
				}
				break;
			case 2:
				//Enable Mall map levels
				outsideMall.SetActiveRecursively(true);
				insideMall.SetActiveRecursively(true);
				if(mapType == MAP_TYPE.MAP_STRAIGHT_LINE)
				{
					level = 3;	
				}   
				else
				{
					level = 4;
				}
				break;
			case 3:
				//Enable Graveyard map levels
				outsideGraveyard.SetActiveRecursively(true);
				insideGraveyard.SetActiveRecursively(true);
				if(mapType == MAP_TYPE.MAP_STRAIGHT_LINE)
				{
					level = 5;	
				}   
				else
				{
					level = 6;
				}
				break;
			default:
				//Enable Original map levels
				outsideOriginalLevel.SetActiveRecursively(true);
				insideOriginalLevel.SetActiveRecursively(true);
				if(mapType == MAP_TYPE.MAP_STRAIGHT_LINE)
				{
					level = 1;	
				}   
				else
				{
					level = 2;
				}
				break;
		}
		
		//Get the current weapon set for the HUD
		weaponHUD = Manager.Instance().GetWeaponHUD();
		
		//Set up kill block turn on variables
		gnomeKillBlockSize = 20;
		previousGnomeKillBlock = 0;
		
		//Lich Master left countdown
		lifeTimer = 1;
		
		//Ensure that zombies can be generated when the level starts
		allowZombieGen = true;
		
		//Set the device to not sleep
		Screen.sleepTimeout = 0;
		
		//Ensure the app does not auto rotate
        iPhoneKeyboard.autorotateToLandscapeLeft = false;
        iPhoneKeyboard.autorotateToLandscapeRight = false;
        iPhoneKeyboard.autorotateToPortrait = false;
        iPhoneKeyboard.autorotateToPortraitUpsideDown = false;
		
		//Set siik dad bools
		topScore = Manager.Instance().survivalHighScore;
		siikDadUnlocked = false;
		
		//Reset kill count for zombies
		currentZombieKills = 0;
		currentTraineeKills = 0;
		currentFatKills = 0;
		currentGrannyKills = 0;
		currentCatKills = 0;
		currentDoggyKills = 0;
		
		//Defeat screen
		endScreenActive = false;
		timeUp = false;
		
		//Hide the tutorials
		isHidingTutorials = false;
		slideFallbackScreenOff = false;
		grannyActive = false;
		doCreateDogs = true;
        
		//Reset the max allowed zombies for this level attempt in Manager
		Manager.Instance().ResetCurrentZombieKills();
        
		//Init foreground zombie movement timers
		foregroundTime = 2.0f;
		currentForegroundTime = foregroundTime;
		
		//Tutorial positions
		expand = true;
		contract = false;
		isBouncing = false;
		
		//Position has been corrected for alignment with the crosshairs
		tutorial1ScreenPos = new Vector3(-290.1609f, 15.0f, 1.8f);
        tutorial1OffscreenPos = new Vector3(-241.7422f, -649.5409f, 1.8f);
        tutorial2ScreenPos = new Vector3(271.4515f, 31.28955f, 1.8f);
        tutorial2OffscreenPos = new Vector3(234.035f, -649.5409f, 1.8f);
        screenDarkenerScreenPos = new Vector3(0, 0, 3.1f);
        screenDarkenerOffscreenPos = new Vector3(1324.603f, 0, 30.99998f);
        fallbackScreenPos = new Vector3(-1240, 1043.318f, 51.8484f);
        fallbackOffscreenPos = new Vector3(-1240, 399.2531f, 51.8484f);
		
		//Boss warning script
		bossWarning = bossWarningObject.GetComponent<BossWarningScript>();
		
        // The tutorial images and the darkener start on screen.
        tutorialImage1.transform.localPosition = tutorial1ScreenPos;
        tutorialImage2.transform.localPosition = tutorial2ScreenPos;
        screenDarkener.transform.localPosition = screenDarkenerScreenPos;
        
		//EndGame Time reset
		endGameTimer = 1;
		currentEndGameTime = endGameTimer;
		// Fetched once here; ResetLevel later calls Reset on it.
		endGameZombieController = endGameZombie.GetComponent<EndGameZombieController>();
		
		//Counter for Siik dad homeboys to enter
		survivalWithoutSpecialTimer = 0;
		threeMinutesWithoutSpecial = false;
		
        //Position the set camera
        mainCamera.transform.position = new Vector3(0, 0, -500);
        
        //Makes sure our pseudo HUD camera is enabled
        HUDCamera.gameObject.active = true;
		
		// The gnome field always uses its own HUD, decal and life text. Other modes choose by
		// weaponHUD, and any value other than 1 or 2 gets the machete HUD.
		if(gameType == Manager.CORE_GNOMEFIELD)
		{
			//Add the gnome killing HUD
			GnomefieldHUD.SetActiveRecursively(true);
	        
	        //Set blood decal
	        bloodDecal = gnomeFieldBloodDecal;
	        
	        lifeText = gnomefieldLifeText;
			
			//Set the timer to 2% of 1 second
			bloodCountdownTimer = 0.2f;
		}
		else
		{
			//Add the machete HUD
			if(weaponHUD == 1)
			{
				//Add the machete HUD
				HUD.SetActiveRecursively(true);
		        
		        //Set blood decal
		        bloodDecal = normalBloodDecal;
		        
		        lifeText = normalLifeText;
			}
			else if(weaponHUD == 2)
			{
				//Add the machete HUD
				nanoHUD.SetActiveRecursively(true);
		        
		        //Set blood decal
		        bloodDecal = nanoBloodDecal;
		        
		        lifeText = nanoLifeText;
			}
			else
			{
				//None were set so switch to the normal HUD
				//Add the machete HUD
				HUD.SetActiveRecursively(true);
		        
		        //Set blood decal
		        bloodDecal = normalBloodDecal;
		        
		        lifeText = normalLifeText;
			}
		}
		
		// Default mode always uses the parallax background camera, and other modes do too on the
		// straight line map. On a centre map outside default mode, the parallax camera is parked
		// at y 2000 and switched off, and the inside camera moves to the origin. The gun and nuke
		// buttons (HUD 1) or the gate, cannon and bomb buttons (HUD 2) are also switched off.
		if(gameType == Manager.CORE_DEFAULT)
		{
			InsideBackgroundCamera.transform.position = new Vector3(0, 2000, 0);
			InsideBackgroundCamera.gameObject.active = false;
			
			BackgroundCamera.transform.position = new Vector3(0, 0, 0);
			BackgroundCamera.gameObject.active = true;
			
			
		}
		else
		{
			//Turn on paralax scrolling level
			if(mapType == MAP_TYPE.MAP_STRAIGHT_LINE)
			{
				InsideBackgroundCamera.transform.position = new Vector3(0, 2000, 0);
				InsideBackgroundCamera.gameObject.active = false;
				
				BackgroundCamera.transform.position = new Vector3(0, 0, 0);
				BackgroundCamera.gameObject.active = true;
				
				
			}
			else
			{
				//Turn paralax off and turn on inside level camera
				InsideBackgroundCamera.transform.position = new Vector3(0, 0, 0);
				InsideBackgroundCamera.gameObject.active = true;
				
				BackgroundCamera.transform.position = new Vector3(0, 2000, 0);
				BackgroundCamera.gameObject.active = false;
				
				//Disable the map subbtons
				if(weaponHUD == 1)
				{
					gunButton.gameObject.active = false;
					nukeButton.gameObject.active = false;
				}
				else if(weaponHUD == 2)
				{
					
					laserGateButton.gameObject.active = false;
					beamCannonButton.gameObject.active = false;
					bombButton.gameObject.active = false;
				}
			}	
		}
		
		// Lich Master starts its life countdown at one.
		if(gameType == Manager.CORE_LICH_MASTER)
		{
			lifeCountdownTimer = 1;
		}
		
        //SCREEN_WIDTH gets width of device in pixels
        SCREEN_WIDTH = Screen.width;
        //SCREEN_HEIGHT gets height of device in pixels
        SCREEN_HEIGHT = Screen.height;
        
        //Start in the pause state
        isPaused = true;
        Manager.Instance().gamePaused = true;
        
        //Bounds of the play area
        maxHeight = CalculateMaxHeight();
        minHeight = CalculateMinHeight();
        maxWidth = CalculateMaxHorizValue();
        minWidth = CalculateMinHorizValue();
        
        maxLastStandDoggies = 1;
        currentDoggyCount = 0;
        
        //Pre cache the moving level objects
        if(level == 1)
        {
            // Level 1 pre-makes four of each parallax object, level 3 five of each litter kind
            // plus a trolley, and level 5 eleven fog objects. Other levels make none, and their
            // lists stay null.
            activeForegroundObjects = new List<ParalaxForegroundScript>();
            availableForegroundObjects = new List<ParalaxForegroundScript>();
            for(int i = 0; i < 4; i++)
            {
                GameObject temp = Instantiate(paralaxObjectPrefab) as GameObject;
                availableForegroundObjects.Add(temp.GetComponent<ParalaxForegroundScript>());
            }
            
            activeForegroundObjects2 = new List<ParalaxForegroundScript>();
            availableForegroundObjects2 = new List<ParalaxForegroundScript>();
            for(int i = 0; i < 4; i++)
            {
                GameObject temp = Instantiate(paralaxObjectPrefab2) as GameObject;
                availableForegroundObjects2.Add(temp.GetComponent<ParalaxForegroundScript>());
            }
        }
        else if(level == 3)
        {
            availableLitter1 = new List<LitterScript>();
            availableLitter2 = new List<LitterScript>();
            availableLitter3 = new List<LitterScript>();
            for(int i = 0; i < 5; i++)
            {
                GameObject temp = Instantiate(litter1Prefab) as GameObject;
                availableLitter1.Add(temp.GetComponent<LitterScript>());
            }
            for(int i = 0; i < 5; i++)
            {
                GameObject temp = Instantiate(litter2Prefab) as GameObject;
                availableLitter2.Add(temp.GetComponent<LitterScript>());
            }
            for(int i = 0; i < 5; i++)
            {
                GameObject temp = Instantiate(litter3Prefab) as GameObject;
                availableLitter3.Add(temp.GetComponent<LitterScript>());
            }
            activeLitter1 = new List<LitterScript>();
            activeLitter2 = new List<LitterScript>();
            activeLitter3 = new List<LitterScript>();
            
            //Trolleys only appear outside the gnome field
            if(gameType != Manager.CORE_GNOMEFIELD)
            {
                // The trolley is placed straight away and blinks in. StartTrolleyRespawnTime can
                // later arm a twenty second countdown.
                GameObject temp = Instantiate(trolleyPrefab) as GameObject;
                trolley = temp.GetComponent<TrolleyController>();
                trolleyRespawnTime = 20.0f;
                currentTrolleyRespawnTime = trolleyRespawnTime;
                doCountdownToTrolleyRespawn = false;
                PositionTrolleys();
            }
        }
        else if(level == 5)
        {
            availableFog = new List<GraveyardParalaxScript>();
            for(int i = 0; i < 11; i++)
            {
                GameObject temp = Instantiate(graveyardFog) as GameObject;
                availableFog.Add(temp.GetComponent<GraveyardParalaxScript>());
            }
            activeFog = new List<GraveyardParalaxScript>();
        }
        
        //Pre cache the zombies
        activeZombies = new List<ZombieController>();
        // Pool sizes are nine generic, eight bimbo, four punk, four student, four fat and eight
        // fast zombies, each given the vertical bounds computed above. A pool can grow past its
        // size: an empty pool makes Generate instantiate a new zombie, and Deactivate later adds
        // it to the pool.
        genericZombieList = CreateZombiePool(genericZombiePrefab, 9);
        bimboZombieList = CreateZombiePool(bimboZombiePrefab, 8);
        punkZombieList = CreateZombiePool(punkZombiePrefab, 4);
        studentZombieList = CreateZombiePool(studentZombiePrefab, 4);
        fatZombieList = CreateZombiePool(fatZombiePrefab, 4);
        fastZombieList = CreateZombiePool(fastZombiePrefab, 8);
        fastZombieActiveList = new List<ZombieController>();
        
        doggyZombieList = new List<DoggyController>();
        // Two dogs are pre-made with the full play area bounds.
        for(int i = 0; i < 2; i++)
        {
            GameObject temp = Instantiate(doggyZombiePrefab) as GameObject;
            DoggyController doggy = temp.GetComponent<DoggyController>();
            doggy.SetScreenBounds(CalculateMaxHorizValue(), CalculateMinHorizValue(), CalculateMaxHeight(), CalculateMinHeight());
            doggyZombieList.Add(doggy);
        }
        doggyZombieActiveList = new List<DoggyController>();
        
        // Only one granny is made here, and GenerateGrannyZombie reuses it.
        GameObject grannyObject = Instantiate(grannyZombiePrefab) as GameObject;
        grannyZombie = grannyObject.GetComponent<GrannyController>();
        
        //Pre cache the combo words
        juicyList = CreateComboWordPool(juicyPrefab, new Vector3(-1000, 1000, 0));
        juicyActiveList = new List<ComboWordController>();
        groovyList = CreateComboWordPool(groovyPrefab, new Vector3(-1000, 800, 0));
        groovyActiveList = new List<ComboWordController>();
        packKillList = CreateComboWordPool(packKillPrefab, new Vector3(-1000, 800, 0));
        packKillActiveList = new List<ComboWordController>();
        monsterList = CreateComboWordPool(monsterMashPrefab, new Vector3(-1000, 600, 0));
        monsterActiveList = new List<ComboWordController>();
        graveyardList = CreateComboWordPool(graveyardPrefab, new Vector3(-1000, 600, 0));
        graveyardActiveList = new List<ComboWordController>();
        siikList = CreateComboWordPool(siikDadPrefab, new Vector3(-1000, 0, 400));
        siikActiveList = new List<ComboWordController>();
        slaughterList = CreateComboWordPool(slaughterhousePrefab, new Vector3(-1000, 200, 0));
        slaughterActiveList = new List<ComboWordController>();
        
        //Game state
        endGame = false;
        grannyMade = false;
        doggyMade = false;
        fadeInTime = 2.5f;
        currentFadeInTimer = fadeInTime;
        gameTime = 0;
        zombieCountdown = UnityEngine.Random.Range(0.8f,0.2f);
        
        //Setup the HUD
        //Score text
        gameType = Manager.Instance().GetGameType();
        // The Manager score is kept only when the mode is not advanced and the map is the centre
        // map. Otherwise score and blood both start at zero.
        if(gameType != Manager.CORE_ADVANCED && mapType == MAP_TYPE.MAP_CENTRE)
        {
            scoreText.Text = Manager.Instance().score.ToString();
        }
        else
        {
            scoreText.Text = "0";
            Manager.Instance().score = 0;
            Manager.Instance().SetBloodLevel(0);
        }
        
        //Time test
        gameType = Manager.Instance().GetGameType();
        // Only the advanced mode runs a clock, starting at 90.
        if(gameType == Manager.CORE_ADVANCED)
        {
            currentTime = 90.0f;
            timeText.Text = currentTime.ToString();
        }
        else
        {
            timeText.Hide(true);
        }
        //Setup level, find a better way to do this
        Manager.Instance().Setup(level);
        currentLife = Manager.Instance().life;
        lifeText.Text = currentLife.ToString();
        currentScore = Manager.Instance().score;
        
        //Maximum blood level
        if(weaponHUD == 1 || gameType == Manager.CORE_GNOMEFIELD)
        {
            maxBloodLevel = 540;
        }
        else if(weaponHUD == 2)
        {
            // Both x values are truncated to int before subtracting. Example: machete at x -250
            // and nuke at x 250 give 250 - (-250) + 25 = 525.
            maxBloodLevel = (int) nukeButton.transform.localPosition.x - (int) macheteButton.transform.localPosition.x + 25;
        }
        
        if(gameType == Manager.CORE_GNOMEFIELD)
        {
            // The gnome field starts at half the maximum, which is 270 when the maximum is 540.
            Manager.Instance().SetBloodLevel(maxBloodLevel/2);
        }
        
        //Setup the blood level via vector
        bloodTransform = bloodDecal.transform;
        // The start position is captured before the decal moves, so it stays the zero-blood
        // position. Example: start x 100 with blood 270 puts the decal at x 370.
        bloodLevelStartPos = bloodTransform.localPosition;
        currentBloodLevel = Manager.Instance().GetBloodLevel();
        Vector3 bloodPosition = bloodLevelStartPos;
        bloodPosition.x += currentBloodLevel;
        bloodTransform.localPosition = bloodPosition;
		
        
        //Get the positions of buttons for checking current weapon
        machetePosition = macheteButton.transform.localPosition;
        // Example: if the gnome button sits 120 units right of the machete button,
        // gnomeActivationPos.x is the start x plus 120. RemoveBlood then keeps the gnome selected
        // only while blood is at least 120.
        gnomeActivationPos = bloodLevelStartPos;
        gnomeActivationPos.x = bloodLevelStartPos.x + (gnomeButton.transform.localPosition.x - machetePosition.x);
        gunActivationPos = bloodLevelStartPos + (gunButton.transform.localPosition - machetePosition);
        mowerActivationPos = bloodLevelStartPos + (mowerButton.transform.localPosition - machetePosition);
        nukeActivationPos = bloodLevelStartPos + (nukeButton.transform.localPosition - machetePosition);
		
		//Set the initial weapon
		macheteActive = true;
		macheteStateChanged = true;
		
		//Set the other weapons toggle states to off initially
		gnomeActive = false;
		gunActive = false;
		mowerActive = false;
		nukeActive = false;
		gnomeStateChanged = false;
		gunStateChanged = false;
		mowerStateChanged = false;
		nukeStateChanged = false;
		

		// Weapon HUD 1 wires the machete row of buttons and HUD 2 the nano row. On HUD 2, laser
		// sword maps to swipe, laser gate to gnome, turret to gun, beam cannon to mower and bomb
		// to nuke. The swipe button starts Active.
		if(weaponHUD == 1)
		{
	        macheteButton.SetToggleState("Active");
			macheteButton.AddValueChangedDelegate(this.SetWeaponAsSwipe);
			
			//Set the delegates for the remaining weapons
			gnomeButton.AddValueChangedDelegate(this.SetWeaponAsGnome);
			gunButton.AddValueChangedDelegate(this.SetWeaponAsGun);
			mowerButton.AddValueChangedDelegate(this.SetWeaponAsMower);
			nukeButton.AddValueChangedDelegate(this.SetWeaponAsNuke);
		}
		else if(weaponHUD == 2)
		{
			laserSwordButton.SetToggleState("Active");
			laserSwordButton.AddValueChangedDelegate(this.SetWeaponAsSwipe);
			
			//Set the delegates for the remaining weapons
			laserGateButton.AddValueChangedDelegate(this.SetWeaponAsGnome);
			turretButton.AddValueChangedDelegate(this.SetWeaponAsGun);
			beamCannonButton.AddValueChangedDelegate(this.SetWeaponAsMower);
			bombButton.AddValueChangedDelegate(this.SetWeaponAsNuke);
		}
		
		//Set the delegates for the four new weapons
		if(gameType == Manager.CORE_GNOMEFIELD)
		{
			gnomeButtonTwo.AddValueChangedDelegate(this.SetWeaponAsGnome);
			gnomeButtonThree.AddValueChangedDelegate(this.SetWeaponAsGnome);
			gnomeButtonFour.AddValueChangedDelegate(this.SetWeaponAsGnome);
			gnomeButtonFive.AddValueChangedDelegate(this.SetWeaponAsGnome);
		}
		
		//Until the player earns enough blood, these weapons will be disabled
		gnomeButton.SetToggleState("Disabled");
        
        //Get the trail object
		if(weaponHUD == 1)
		{
        	// The trail controller sits on the parent of the trail object, not on the trail object
        	// itself.
        	trail = trailObject.transform.parent.GetComponent<TrailController>();
		}
		else if(weaponHUD == 2)
		{
			trail = nanoTrail.transform.parent.GetComponent<TrailController>();
		}
        
		//Set combo variables
		comboCount = 0;
		comboActive = false;
		bloodZombieCount = 0;
		comboPointsTotal = 0;
		
		//Setup pauseZombieGen
		pauseZombieGenerationTime = 4.0f;
		currentPauseZombieGenerationTime = pauseZombieGenerationTime;
		pauseZombieGeneration = false;
		
		//Setup the granny gen
		grannyGenerationTimer = 30.0f;
		currentGrannyGenTime = grannyGenerationTimer;
		doCreateGranny = false;
	}
	
	/// <summary>
	/// Instantiates count copies of the prefab and gives each the current maxHeight and minHeight,
	/// so it must run after those are computed.
	/// </summary>
	private IList<ZombieController> CreateZombiePool(GameObject prefab, int count)
	{
		IList<ZombieController> pool = new List<ZombieController>();
		for(int i = 0; i < count; i++)
		{
			GameObject temp = Instantiate(prefab) as GameObject;
			ZombieController zombie = temp.GetComponent<ZombieController>();
			zombie.SetMaxAndMinHeight(maxHeight, minHeight);
			pool.Add(zombie);
		}
		return pool;
	}
	
	/// <summary>
	/// Pre-makes a single word at the given position, which serves as an off screen parking spot
	/// until a Create method moves the word onto the screen.
	/// </summary>
	private IList<ComboWordController> CreateComboWordPool(GameObject prefab, Vector3 position)
	{
		IList<ComboWordController> pool = new List<ComboWordController>();
		GameObject temp = Instantiate(prefab, position, Quaternion.identity) as GameObject;
		pool.Add(temp.GetComponent<ComboWordController>());
		return pool;
	}
	
	/// <summary>
	/// Subtracts and clamps at zero; for example, life 10 minus 25 leaves 0.
	/// </summary>
	public void TakeLife(int a_amount)
    {
        currentLife -= a_amount;
		if(currentLife < 0)
		{
			currentLife = 0;
		}
    }
    
    /// <summary>
    /// Adds to the score. While a combo runs it also sums the points and counts one combo hit per
    /// call, whatever the amount. Negative amounts are accepted and the score is then clamped at
    /// zero, so 30 plus -50 gives 0. The combo totals are not clamped.
    /// </summary>
    public void AddPoints(int a_amount)
    {
        currentScore += a_amount;
        if(comboActive)
        {
            comboPointsTotal += a_amount;
            comboCount += 1;
        }
        if(currentScore < 0)
        {
            currentScore = 0;
        }
    }
	
	/// <summary>
	/// type and weapon are integer codes from the caller. Type codes not listed still count in
	/// currentZombieKills, and weapon codes outside 2 to 5 leave survivalWithoutSpecialTimer
	/// untouched.
	/// </summary>
	public void AddToZombieKills(int type, int weapon)
	{
		currentZombieKills++;
		switch (type) 
		{
			case 4: currentTraineeKills++;
					break;
			case 5: currentFatKills++;
					break;
			case 7: currentGrannyKills++;
					break;
			case 8: currentCatKills++;
					break;
			case 9: currentDoggyKills++;
					// In Lich Master a dog kill also bounces the health symbol and adds 30 life.
					if(gameType == Manager.CORE_LICH_MASTER)
					{
						StartCoroutine(this.BounceSprite(healthSymbol, 1.5f, 0.75f, 0.05f));
						currentLife+=30;
					}
					break;
		}
		switch (weapon) 
		{
			case 2: survivalWithoutSpecialTimer = 0;
					gnomeKills++;
					break;
			case 3: survivalWithoutSpecialTimer = 0;
					gunKills++;
					break;
			case 4: survivalWithoutSpecialTimer = 0;
					mowerKills++;
					break;
			case 5: survivalWithoutSpecialTimer = 0;
					gasKills++;
					break;
		}
	}
    
    /// <summary>
    /// In the gnome field the amount is added directly, positive or negative, with no clamp here.
    /// In other modes, positive blood is held in comboBloodTotal while a combo runs and credited
    /// straight away otherwise. Negative blood goes through RemoveBlood, which clamps at zero and
    /// may drop the current weapon.
    /// </summary>
    public void ChangeBloodLevel(float a_amount)
    {
		if(gameType == Manager.CORE_GNOMEFIELD)
		{
			currentBloodLevel += a_amount;
		}
		else
		{
			//If recieving a positive blood adjustment, then check for combos behaviour
	        if (a_amount > 0)
	        {
	            if (comboActive)
	            {
	                bloodZombieCount++;
	                comboBloodTotal += a_amount;
	            }
	            else
	            {
	                currentBloodLevel += a_amount;
	            }
	        }
	        //Else simply remove the blood as it is not part of a combo
	        else
	        {
	            RemoveBlood(a_amount);
	        }
		}
    }
    
    /// <summary>
    /// Toggle button callback for the swipe weapon. A change to Active selects weapon 1. A change
    /// to Available while this weapon is still selected puts the button back to Active, so tapping
    /// the current weapon does not switch it off.
    /// </summary>
    void SetWeaponAsSwipe(IUIObject obj)
    {
        UIStateToggleBtn toggleButton = obj as UIStateToggleBtn;
        
        if (toggleButton.StateName == "Active")
        {
            SetWeapon(1);
			macheteActive = true;
            
			gnomeActive = false;
			gnomeStateChanged = false;
			gunStateChanged = false;
			
			// On weapon HUD 1 the mower is destroyed only when leaving it. mowerActive is cleared
			// a few lines below, so this check must stay before that.
			if(weaponHUD == 1)
			{
				//Set mower to false only if you are coming out of it, if not don't destory it.
				if(mowerActive)
				{
					trail.DestroyMower();
				}
			}
			mowerStateChanged = false;
			nukeStateChanged = false;
			
			gunActive = false;
			mowerActive = false;
            nukeActive = false;
        }
        else if(toggleButton.StateName == "Available")
		{
			if(macheteActive)
			{
				toggleButton.SetToggleState("Active");
			}
		}
        
    }
    
    /// <summary>
    /// Same pattern for weapon 2. The button is also held Active while the laser gate runs, as
    /// reported by SetIsLaserGateRunning.
    /// </summary>
    void SetWeaponAsGnome(IUIObject obj)
    {
        UIStateToggleBtn toggleButton = obj as UIStateToggleBtn;
        
        if (toggleButton.StateName == "Active")
        {
            SetWeapon(2);
			macheteActive = false;
            gnomeActive = true;
			gunActive = false;
			
			if(weaponHUD == 1)
			{
				//Set mower to false only if you are coming out of it, if not don't destory it.
				if(mowerActive)
				{
					trail.DestroyMower();
				}
			}
			mowerActive = false;
            nukeActive = false;
			
			macheteStateChanged = false;
			gunStateChanged = false;
			mowerStateChanged = false;
			nukeStateChanged = false;
        }
        else if(toggleButton.StateName == "Available")
		{
			if(gnomeActive || laserGateRunning)
			{
				toggleButton.SetToggleState("Active");
			}
		}
    }
    
    /// <summary>
    /// Same pattern for weapon 3.
    /// </summary>
    void SetWeaponAsGun(IUIObject obj)
    {
        UIStateToggleBtn toggleButton = obj as UIStateToggleBtn;
        
        if (toggleButton.StateName == "Active")
        {
            SetWeapon(3);
            macheteActive = false;
            gnomeActive = false;
            gunActive = true;
			
			if(weaponHUD == 1)
			{
				//Set mower to false only if you are coming out of it, if not don't destory it.
				if(mowerActive)
				{
					trail.DestroyMower();
				}
			}
			mowerActive = false;
            nukeActive = false;
			macheteStateChanged = false;
			gnomeStateChanged = false;
			mowerStateChanged = false;
			nukeStateChanged = false;
        }
        else if(toggleButton.StateName == "Available")
		{
			if(gunActive)
			{
				toggleButton.SetToggleState("Active");
			}
		}
    }
    
    /// <summary>
    /// Same pattern for weapon 4. Selecting the mower destroys nothing; the other handlers and
    /// RemoveBlood destroy it when leaving it.
    /// </summary>
    void SetWeaponAsMower(IUIObject obj)
    {
        UIStateToggleBtn toggleButton = obj as UIStateToggleBtn;
        
        if (toggleButton.StateName == "Active")
        {
            SetWeapon(4);
            macheteActive = false;
            gnomeActive = false;
            gunActive = false;
            mowerActive = true;
            nukeActive = false;
			macheteStateChanged = false;
			gnomeStateChanged = false;
			gunStateChanged = false;
			nukeStateChanged = false;
        }
        else if(toggleButton.StateName == "Available")
		{
			if(mowerActive)
			{
				toggleButton.SetToggleState("Active");
			}
		}
				
    }
    
    /// <summary>
    /// Same pattern for weapon 5, except that the Available case restores the button through
    /// SetState(1) instead of SetToggleState.
    /// </summary>
    void SetWeaponAsNuke(IUIObject obj)
    {
        UIStateToggleBtn toggleButton = obj as UIStateToggleBtn;
        
        if (toggleButton.StateName == "Active")
        {
            SetWeapon(5);
            macheteActive = false;
            gnomeActive = false;
            gunActive = false;

            if(weaponHUD == 1)
			{
				//Set mower to false only if you are coming out of it, if not don't destory it.
				if(mowerActive)
				{
					trail.DestroyMower();
				}
			}
			mowerActive = false;
            nukeActive = true;
			macheteStateChanged = false;
			gnomeStateChanged = false;
			mowerStateChanged = false;
			gunStateChanged = false;
        }
        else if(toggleButton.StateName == "Available")
		{
			if(nukeActive)
			{
				toggleButton.SetState(1);
			}
		}

    }
    
    /// <summary>
    /// Stores the weapon code that GetCurrentWeapon returns; it does not touch the active flags or
    /// the buttons.
    /// </summary>
    public void SetWeapon(int a_weapon)
    {
        currentWeapon = a_weapon;
    }
    
    public int GetCurrentWeapon()
    {
        return currentWeapon;
    }
    
    /// <summary>
    /// Forwards to the trail controller, which owns the blood particles.
    /// </summary>
    public void InstantiateBlood(Vector3 a_position, float a_rotation, bool isGranny)
    {
        trail.InstantiateParticles(a_position, a_rotation, isGranny);
    }
    
    /// <summary>
    /// Adds a zero or negative amount, clamps at zero, then checks the selected weapon against its
    /// activation position. Example: blood 150 with the gun needing 200 falls back to weapon 1, and
    /// a mower falling back also has its mower destroyed. Any other code, including 0 and 1,
    /// becomes 1 outside the gnome field and 0 inside it.
    /// </summary>
    protected void RemoveBlood(float a_amount)
    {
        currentBloodLevel += a_amount;
        if (currentBloodLevel < 0)
        {
            currentBloodLevel = 0;
        }
        switch (currentWeapon) 
        {
            case 2: if (bloodLevelStartPos.x + currentBloodLevel < gnomeActivationPos.x)
                    {
                        currentWeapon = 1;
                    }
                    break;
            case 3: if(bloodLevelStartPos.x + currentBloodLevel < gunActivationPos.x)
                    {
                        currentWeapon = 1; 
                    }
                    break;
            case 4: if (bloodLevelStartPos.x + currentBloodLevel < mowerActivationPos.x)
                    {
                        currentWeapon = 1;
						trail.DestroyMower();
                    }
                    break;
            case 5: if(bloodLevelStartPos.x + currentBloodLevel < nukeActivationPos.x)
                    {
                        currentWeapon = 1;
                    }
                    break;
            default: if(gameType != Manager.CORE_GNOMEFIELD)
                        currentWeapon = 1;
                    else if(gameType == Manager.CORE_GNOMEFIELD)
                        currentWeapon = 0;
                        break;
        }
    }
    
    public void ShakeDefenceObject()
    {
        defenceScript.StartShake();
    }
    
    public int GetMapType()
    {
        return mapType;
    }
    
    /// <summary>
    /// Also written to Manager, which is where Setup reads the map type. SetGameType does the same
    /// for the mode, while SetLevel changes only this object.
    /// </summary>
    public void SetMapType(int a_mapType)
    {
        mapType = a_mapType;
        Manager.Instance().SetMapType(mapType);
    }
    
    public int GetGameType()
    {
        return gameType;
    }
    
    public void SetGameType(int a_gameType)
    {
        gameType = a_gameType;
        Manager.Instance().SetGameType(gameType);
    }
    
    public int GetLevel()
    {
        return level;
    }
    
    public void SetLevel(int a_level)
    {
        level = a_level;
    }
    
    /// <summary>
    /// Starting a combo only sets the flag. Ending it pays out in order: the pack kill bonus, then
    /// the blood and tier reward for combos of three or more hits, then any blood still held, and
    /// finally every combo counter is cleared. The flag is cleared first so that the
    /// ChangeBloodLevel and AddPoints calls below credit directly instead of feeding the combo
    /// totals again.
    /// </summary>
    public void SetComboActive(bool isActive)
    {
        comboActive = isActive;
        if(!comboActive)
        {

            if(houndKills > 0)
            {
                // A pack kill needs every hound in the pack killed. It pays comboPointsTotal once
                // more, so the combo's points count twice. Example: a pack of 3 with three
                // KillHound calls and nothing else gives 3 points during the combo and 3 more
                // here.
                if(houndKills == packSize)
                {
					if(gameType == Manager.CORE_LICH_MASTER)
					{
						StartCoroutine(this.BounceSprite(healthSymbol, 1.5f, 0.75f, 0.05f));
						currentLife+=houndKills;
					}
                    AddPoints(comboPointsTotal);
                    CreatePackKillWord();
                }
                packSize = 0;
                houndKills = 0;
            }
            if(comboCount >= 3)
            {
                // Blood doubles when every scoring hit in the combo also brought blood. Example:
                // four hits that each gave 10 blood credit 80. If only three of the four gave
                // blood, the 30 is credited once.
                if(comboCount == bloodZombieCount)
                {
                    ChangeBloodLevel(2 * comboBloodTotal);
                    comboBloodTotal = 0;
                }
                else
                {
                    ChangeBloodLevel(comboBloodTotal);
                    comboBloodTotal = 0;
                }
                comboPointsTotal = 0;
                
                // Tiers by hit count: 3 to 4 gives 50 points and one of two words; 5 to 6 gives
                // 200 and one of two words; exactly 10 gives 1000, the Siik word and the one-time
                // unlock; 7 to 9, or 11 and up, gives 700 and the slaughter word. The check for 10
                // comes first, so 10 never reaches the 7-and-up branch. In Lich Master, life also
                // rises by half the hit count rounded down, or by 20 at ten hits, capped at 150.
                if(comboCount >= 3 && comboCount <= 4)
                {
					if(gameType == Manager.CORE_LICH_MASTER)
					{
						StartCoroutine(this.BounceSprite(healthSymbol, 1.5f, 0.75f, 0.05f));
						currentLife+=comboCount / 2;
						if(currentLife > 150)
						{
							currentLife = 150;
						}
					}
                    AddPoints(50);
                    // Integer Random.Range excludes the maximum, so this is 0 or 1, an even
                    // choice.
                    int value = UnityEngine.Random.Range(0, 2);
                    if(value == 0)
                    {
                        CreateJuiceWord();
                    }
                    else
                    {
                        CreateGroovyWord();
                    }
                }
                else if(comboCount >= 5 && comboCount <= 6)
                {
					if(gameType == Manager.CORE_LICH_MASTER)
					{
						StartCoroutine(this.BounceSprite(healthSymbol, 1.5f, 0.75f, 0.05f));
						currentLife+=comboCount / 2;
						if(currentLife > 150)
						{
							currentLife = 150;
						}
					}
                    AddPoints(200);
                    int value = UnityEngine.Random.Range(0, 2);
                    if(value == 0)
                    {
                        CreateGraveyardWord();
                    }
                    else
                    {
                        CreateMonsterWord();
                    }
                }
                else if(comboCount == 10)
                {
					if(gameType == Manager.CORE_LICH_MASTER)
					{
						StartCoroutine(this.BounceSprite(healthSymbol, 1.5f, 0.75f, 0.05f));
						currentLife+=20;
						if(currentLife > 150)
						{
							currentLife = 150;
						}
					}
                    AddPoints(1000);
                    CreateSiikWord();
                    if(siikDadUnlocked == false)
                    {
                        Manager.Instance().UnlockSiikDad();
                        siikDadUnlocked = true;
                    }
                }
                else if(comboCount >= 7)
                {
					if(gameType == Manager.CORE_LICH_MASTER)
					{
						StartCoroutine(this.BounceSprite(healthSymbol, 1.5f, 0.75f, 0.05f));
						currentLife+=comboCount / 2;
						if(currentLife > 150)
						{
							currentLife = 150;
						}
					}
                    AddPoints(700);
                    CreateSlaughterWord();
                }
            }
            // For combos of three or more hits the blood total is already zero by now, so nothing
            // is credited. For shorter combos this credits the held blood at the normal rate.
            // Outside the gnome field, a zero amount still passes through RemoveBlood and its
            // weapon check.
            ChangeBloodLevel(comboBloodTotal);
            comboCount = 0;
            bloodZombieCount = 0;
            comboBloodTotal = 0;
            comboPointsTotal = 0;
        }
	}
    
    /// <summary>
    /// Picks a spot inside the central play area, using the same ranges as the Calculate bounds.
    /// Example for 1024 by 768: x from -409.6 to 409.6, y from -192 to 307.2, and z fixed at -384.
    /// </summary>
    protected Vector3 randomScreenPos()
    {
        float xRange = UnityEngine.Random.Range(((SCREEN_WIDTH / 2) - (SCREEN_WIDTH * 0.1f)) * -1, (SCREEN_WIDTH / 2) - (SCREEN_WIDTH * 0.1f));
        float yRange = UnityEngine.Random.Range(((SCREEN_HEIGHT / 2) - (SCREEN_HEIGHT * 0.25f)) * -1, (SCREEN_HEIGHT / 2) - (SCREEN_HEIGHT * 0.1f));
        float zRange = -1 * (SCREEN_HEIGHT / 2);
        return new Vector3(xRange, yRange, zRange);
    }
	
	/// <summary>
	/// Sets both the local flag and Manager.Instance().gamePaused so the two stay in step.
	/// </summary>
	public void PauseGame()
	{
		isPaused = true;
		Manager.Instance().gamePaused = true;
	}
	
	public void UnpauseGame()
	{
		isPaused = false;
		Manager.Instance().gamePaused = false;
	}
	
	/// <summary>
	/// Acts only when not already paused, and slides the pause screen to x 0 while keeping its y
	/// and z.
	/// </summary>
	public void PauseButtonPressed()
	{
	    if(!isPaused)
	    {
            PauseGame();
            pauseScreen.transform.localPosition = new Vector3(0, pauseScreen.transform.localPosition.y, pauseScreen.transform.localPosition.z);
		}
	}
	
	/// <summary>
	/// Unpauses unconditionally and moves the pause screen out to x 1800.
	/// </summary>
	public void PlayButtonPressed()
	{
		UnpauseGame();
        pauseScreen.transform.localPosition = new Vector3(1800, pauseScreen.transform.localPosition.y, pauseScreen.transform.localPosition.z);
	}
	public bool GetIsPaused()
	{
		return isPaused;
	}
	
	/// <summary>
	/// Stores the size that SetComboActive compares against houndKills for the pack kill bonus.
	/// </summary>
	public void SetPackSize(int a_packSize)
	{
		packSize = a_packSize;
	}
	
	/// <summary>
	/// Each hound kill is worth one point, which also counts as a combo hit while a combo runs.
	/// </summary>
	public void KillHound()
	{
		AddPoints(1);
		houndKills+=1;
	}
    
    /// <summary>
    /// Takes the first pooled word if there is one, otherwise instantiates a new one at a random
    /// screen position; either way the word ends up last in the active list. A pooled word is moved
    /// with SetPosition because it is parked off screen. The next five methods follow the same
    /// pattern for the other word kinds.
    /// </summary>
    private void CreateJuiceWord()
    {
        if(juicyList.Count == 0)
        {
            GameObject temp = Instantiate(juicyPrefab, randomScreenPos(), Quaternion.identity) as GameObject;
            ComboWordController word = temp.GetComponent<ComboWordController>();
            juicyActiveList.Add(word);
        }
        else
        {
            juicyActiveList.Add(juicyList[0]);
            juicyList.Remove(juicyList[0]);
            juicyActiveList[juicyActiveList.Count - 1].SetPosition(randomScreenPos());
        }
    }
    
    private void CreateGroovyWord()
    {
        if(groovyList.Count == 0)
        {
            GameObject temp = Instantiate(groovyPrefab, randomScreenPos(), Quaternion.identity) as GameObject;
            ComboWordController word = temp.GetComponent<ComboWordController>();
            groovyActiveList.Add(word);
        }
        else
        {
            groovyActiveList.Add(groovyList[0]);
            groovyList.Remove(groovyList[0]);
            groovyActiveList[groovyActiveList.Count - 1].SetPosition(randomScreenPos());
        }
    }
    
    private void CreatePackKillWord()
    {
        if(packKillList.Count == 0)
        {
            GameObject temp = Instantiate(packKillPrefab, randomScreenPos(), Quaternion.identity) as GameObject;
            ComboWordController word = temp.GetComponent<ComboWordController>();
            packKillActiveList.Add(word);
        }
        else
        {
            packKillActiveList.Add(packKillList[0]);
            packKillList.Remove(packKillList[0]);
            packKillActiveList[packKillActiveList.Count - 1].SetPosition(randomScreenPos());
        }
    }
    
    private void CreateGraveyardWord()
    {
        if(graveyardList.Count == 0)
        {
            GameObject temp = Instantiate(graveyardPrefab, randomScreenPos(), Quaternion.identity) as GameObject;
            ComboWordController word = temp.GetComponent<ComboWordController>();
            graveyardActiveList.Add(word);
        }
        else
        {
            graveyardActiveList.Add(graveyardList[0]);
            graveyardList.Remove(graveyardList[0]);
            graveyardActiveList[graveyardActiveList.Count - 1].SetPosition(randomScreenPos());
        }
    }
    
    private void CreateMonsterWord()
    {
        if(monsterList.Count == 0)
        {
            GameObject temp = Instantiate(monsterMashPrefab, randomScreenPos(), Quaternion.identity) as GameObject;
            ComboWordController word = temp.GetComponent<ComboWordController>();
            monsterActiveList.Add(word);
        }
        else
        {
            monsterActiveList.Add(monsterList[0]);
            monsterList.Remove(monsterList[0]);
            monsterActiveList[monsterActiveList.Count - 1].SetPosition(randomScreenPos());
        }
    }
    
    private void CreateSiikWord()
    {
        if(siikList.Count == 0)
        {
            GameObject temp = Instantiate(siikDadPrefab, randomScreenPos(), Quaternion.identity) as GameObject;
            ComboWordController word = temp.GetComponent<ComboWordController>();
            siikActiveList.Add(word);
        }
        else
        {
            siikActiveList.Add(siikList[0]);
            siikList.Remove(siikList[0]);
            siikActiveList[siikActiveList.Count - 1].SetPosition(randomScreenPos());
        }
    }
    
    private void CreateSlaughterWord()
    {
        if(slaughterList.Count == 0)
        {
            GameObject temp = Instantiate(slaughterhousePrefab, randomScreenPos(), Quaternion.identity) as GameObject;
            ComboWordController word = temp.GetComponent<ComboWordController>();
            slaughterActiveList.Add(word);
        }
        else
        {
            slaughterActiveList.Add(slaughterList[0]);
            slaughterList.Remove(slaughterList[0]);
            slaughterActiveList[slaughterActiveList.Count - 1].SetPosition(randomScreenPos());
        }
    }
    
    /// <summary>
    /// Top of the play area: half the height minus a tenth of the height, truncated. 768 gives 307.
    /// </summary>
    protected int CalculateMaxHeight()
    {
        float returnValue = (SCREEN_HEIGHT / 2) - (SCREEN_HEIGHT * 0.1f);
        return (int) returnValue;
    }
    
    /// <summary>
    /// Bottom of the play area: a quarter of the height below centre. 768 gives -192.
    /// </summary>
    protected int CalculateMinHeight()
    {
        float returnValue = ((SCREEN_HEIGHT / 2) - (SCREEN_HEIGHT * 0.25f)) * -1;
        return (int) returnValue;
    }
    
    /// <summary>
    /// Left edge: half the width minus a tenth, negated. The cast truncates toward zero, so 1024
    /// gives -409, not -410.
    /// </summary>
    protected int CalculateMinHorizValue()
    {
        float returnValue = ((SCREEN_WIDTH / 2) - (SCREEN_WIDTH * 0.1f)) * -1;
        return (int) returnValue;
    }
    
    /// <summary>
    /// Right edge, mirroring the left: 1024 gives 409. Halving uses integer division, so an odd
    /// width such as 1025 halves to 512.
    /// </summary>
    protected int CalculateMaxHorizValue()
    {
        float returnValue = (SCREEN_WIDTH / 2) - (SCREEN_WIDTH * 0.1f);
        return (int) returnValue;
    }
    
    /// <summary>
    /// Puts the zombie at the end of its pool, drops it from activeZombies and deactivates its
    /// object. The groupSize decrement pairs with the increment in GenerateGenericZombie, and the
    /// next four methods do the same for their own pools.
    /// </summary>
    public void DeactivateGenericZombie(ZombieController zombie)
    {
        groupSize--;
        
        genericZombieList.Add(zombie);
        activeZombies.Remove(zombie);
        zombie.gameObject.active = false;
    }
    
    public void DeactivateBimboZombie(ZombieController zombie)
    {
        groupSize--;
        
        bimboZombieList.Add(zombie);
        activeZombies.Remove(zombie);
        zombie.gameObject.active = false;
    }
    
    public void DeactivatePunkZombie(ZombieController zombie)
    {
        groupSize--;
        
        punkZombieList.Add(zombie);
        activeZombies.Remove(zombie);
        zombie.gameObject.active = false;
    }
    
    public void DeactivateStudentZombie(ZombieController zombie)
    {
        groupSize--;
        
        studentZombieList.Add(zombie);
        activeZombies.Remove(zombie);
        zombie.gameObject.active = false;
    }
    
    public void DeactivateFatZombie(ZombieController zombie)
    {
        groupSize--;
        
        fatZombieList.Add(zombie);
        activeZombies.Remove(zombie);
        zombie.gameObject.active = false;
    }
    
    /// <summary>
    /// Like the others, but leaves groupSize alone, matching GenerateFastZombie.
    /// </summary>
    public void DeactivateFastZombie(ZombieController zombie)
    {
        fastZombieList.Add(zombie);
        activeZombies.Remove(zombie);
        zombie.gameObject.active = false;
    }
    
    /// <summary>
    /// Returns the dog to its pool and lowers the dog count that GenerateDoggyZombie raised.
    /// </summary>
    public void DeactivateDoggyZombie(DoggyController doggy)
    {
        currentDoggyCount--;
        
        doggyZombieList.Add(doggy);
        doggyZombieActiveList.Remove(doggy);
        doggy.gameObject.active = false;
    }
    
    /// <summary>
    /// Ends the granny phase: dogs and zombie generation are allowed again and the boss warning
    /// stops.
    /// </summary>
    public void DeactivateGranny()
    {
        grannyActive = false;
        doCreateDogs = true;
        allowZombieGen = true;
		
        bossWarning.Stop();
    }
    
    /// <summary>
    /// Returns a finished word to its pool for reuse; the six methods below do the same for the
    /// other word kinds.
    /// </summary>
    public void DeactivateJuicyCombo(ComboWordController combo)
    {
        juicyList.Add(combo);
        juicyActiveList.Remove(combo);
        combo.gameObject.active = false;
    }
    
    public void DeactivateGroovyCombo(ComboWordController combo)
    {
        groovyList.Add(combo);
        groovyActiveList.Remove(combo);
        combo.gameObject.active = false;
    }
    
    public void DeactivateGraveyardCombo(ComboWordController combo)
    {
        graveyardList.Add(combo);
        graveyardActiveList.Remove(combo);
        combo.gameObject.active = false;
    }
    
    public void DeactivatePackKillCombo(ComboWordController combo)
    {
        packKillList.Add(combo);
        packKillActiveList.Remove(combo);
        combo.gameObject.active = false;
    }
    
    public void DeactivateMonsterCombo(ComboWordController combo)
    {
        monsterList.Add(combo);
        monsterActiveList.Remove(combo);
        combo.gameObject.active = false;
    }
    
    public void DeactivateSlaughterCombo(ComboWordController combo)
    {
        slaughterList.Add(combo);
        slaughterActiveList.Remove(combo);
        combo.gameObject.active = false;
    }
    
    public void DeactivateSiikCombo(ComboWordController combo)
    {
        siikList.Add(combo);
        siikActiveList.Remove(combo);
        combo.gameObject.active = false;
    }
    
    /// <summary>
    /// Calls Leave on each active dog. This method does not remove them from the active list; only
    /// DeactivateDoggyZombie does that.
    /// </summary>
    protected void EvacuateDogs()
    {
        for(int i = 0; i < doggyZombieActiveList.Count; i++)
        {
            doggyZombieActiveList[i].Leave();
        }
    }

    /// <summary>
    /// Restarts the round in place without rebuilding the pools. Timers, HUD, weapon, score, combo
    /// and kill state are reset. Live zombies are killed, dogs are sent away, gnomes are cleared
    /// and the granny is reset. The round is left paused, with the tap prompt shown and the
    /// countdown started.
    /// </summary>
    public void ResetLevel()
    {
		//Lich Master left countdown
        if(gameType == Manager.CORE_LICH_MASTER)
        {
            lifeCountdownTimer = 1;
        }
		
		//Blood countdown timer for gnome field
		if(gameType == Manager.CORE_GNOMEFIELD)
		{
			bloodCountdownTimer = 0.2f;
		}
		
		//Reset life timer and kill block size
		previousGnomeKillBlock = 0;
		lifeTimer = 1;
		
        //Reset game state
        pauseScreen.transform.localPosition = new Vector3(1800, pauseScreen.transform.localPosition.y, pauseScreen.transform.localPosition.z);
        // The fade-in colour is set with alpha 0.
        fadeInScreen.SetColor(new Color(129f / 255f, 1f, 1f, 0));
        survivalFadeIn.transform.localPosition = fallbackOffscreenPos;
        timeUp = false;
        endScreenActive = false;
		isHidingTutorials = false;
		
        tutorialImage1.transform.localPosition = tutorial1ScreenPos;
        tutorialImage2.transform.localPosition = tutorial2ScreenPos;
        screenDarkener.transform.localPosition = screenDarkenerScreenPos;
        
        endGameZombieController.Reset();
        
        //Setup siik dad stats
        topScore = Manager.Instance().survivalHighScore;
        
        //Position the set camera
        mainCamera.transform.position = new Vector3(0, 0, -500);
        
        //Makes sure our pseudo HUD camera is enabled
        HUDCamera.gameObject.active = true;
        HUDCamera.transform.position = new Vector3(-1239.398f, 1044.901f, 48.25347f);
		
		// Default mode always plays the straight line map. An inside level 2, 4 or 6 becomes the
		// outside level 1, 3 or 5 of the same scene, and the map choice is also written to
		// Manager. Hide(false) is then called on the gun and nuke buttons, or on the nano HUD's
		// gate, cannon and bomb buttons.
		if(gameType == Manager.CORE_DEFAULT)
		{
			mapType = MAP_TYPE.MAP_STRAIGHT_LINE;
			Manager.Instance().SetMapType(MAP_TYPE.MAP_STRAIGHT_LINE);
			switch(level)
			{
				case 2:
					outsideOriginalLevel.SetActiveRecursively(true);
					level = 1;
					break;
				case 4:
					outsideMall.SetActiveRecursively(true);
					level = 3;
					break;
				case 6:
					outsideGraveyard.SetActiveRecursively(true);
					level = 5;
					break;
			}
			InsideBackgroundCamera.transform.position = new Vector3(0, 2000, 0);
			InsideBackgroundCamera.gameObject.active = false;
			InsideBackgroundCamera.gameObject.SetActiveRecursively(false);
			BackgroundCamera.transform.position = new Vector3(0, 0, 0);
			BackgroundCamera.gameObject.active = true;
			
			if(weaponHUD == 1)
			{
				gunButton.Hide(false);
				nukeButton.Hide(false);
			}
			else if(weaponHUD == 2)
			{
				laserGateButton.Hide(false);
				beamCannonButton.Hide(false);
				bombButton.Hide(false);
			}
		}
		else
		{
			//Turn on paralax scrolling level
			if(mapType == MAP_TYPE.MAP_STRAIGHT_LINE)
			{
				InsideBackgroundCamera.transform.position = new Vector3(0, 2000, 0);
				InsideBackgroundCamera.gameObject.active = false;
				InsideBackgroundCamera.gameObject.SetActiveRecursively(false);
				BackgroundCamera.transform.position = new Vector3(0, 0, 0);
				BackgroundCamera.gameObject.active = true;
				
				
			}
			else
			{
				//Turn paralax off and turn on inside level camera
				InsideBackgroundCamera.transform.position = new Vector3(0, 0, 0);
				InsideBackgroundCamera.gameObject.active = true;
				InsideBackgroundCamera.gameObject.SetActiveRecursively(true);
				BackgroundCamera.transform.position = new Vector3(0, 2000, 0);
				BackgroundCamera.gameObject.active = false;		
			}	
		}
		
		// With the level now fixed, the other scenes' art on the same side is switched off and
		// this scene's art switched on. Example: level 3 turns off the original and graveyard
		// outside art and turns on the mall outside art. Art on the other side, outside or inside,
		// is left as it was.
		switch(level)
    {
      //Enable Original map levels
      case 1:
        outsideMall.SetActiveRecursively(false);
        outsideGraveyard.SetActiveRecursively(false);
        outsideOriginalLevel.SetActiveRecursively(true);
        level = 1;
        break;
      case 2:
        insideMall.SetActiveRecursively(false);
        insideGraveyard.SetActiveRecursively(false);
        insideOriginalLevel.SetActiveRecursively(true);
        level = 2;
        break;
      //Enable Mall map levels
      case 3:
        outsideOriginalLevel.SetActiveRecursively(false);
        outsideGraveyard.SetActiveRecursively(false);
        outsideMall.SetActiveRecursively(true);
        level = 3;
        break;
      case 4:
        insideOriginalLevel.SetActiveRecursively(false);
        insideGraveyard.SetActiveRecursively(false);
        insideMall.SetActiveRecursively(true);
        level = 4;
        break;
      //Enable Graveyard map levels
      case 5:
        outsideMall.SetActiveRecursively(false);
        outsideOriginalLevel.SetActiveRecursively(false);
        outsideGraveyard.SetActiveRecursively(true);
        level = 5;
        break;
      case 6:
        insideMall.SetActiveRecursively(false);
        insideOriginalLevel.SetActiveRecursively(false);
        insideGraveyard.SetActiveRecursively(true);
        level = 6;
        break;
    }
		
        //Ensure that zombies can be generated when the level restarts
        allowZombieGen = true;
        
        //Setup the HUD
        timeTextSizeChanged = false;
        // Time and life texts go back to size 50, the normal colour and their normal positions.
        timeText.SetCharacterSize(50);
        timeText.SetColor(normalColour);
        timeText.transform.position = timeTextPosition;
        
        lifeTextSizeChanged = false;
        lifeText.SetCharacterSize(50);
        lifeText.SetColor(normalColour);
        if(gameType != Manager.CORE_GNOMEFIELD)
        {
            if(weaponHUD == 1)
            {
                lifeText.transform.localPosition = lifeTextPosition;
            }
            else if(weaponHUD == 2)
            {
                lifeText.transform.localPosition = nanoLifeTextPosition;
            }
        }
        else
        {
            lifeText.transform.localPosition = gnomeHUDlifeTextPosition;
        }
        
        //Reset the active weapon
        macheteActive = true;
        // The gnome field starts with no weapon, code 0; other modes start with swipe, code 1.
        if(gameType != Manager.CORE_GNOMEFIELD)
            currentWeapon = 1;
        else
            currentWeapon = 0;
        
        //Reset the other weapons to off initially
        gnomeActive = false;
        gunActive = false;
        mowerActive = false;
        nukeActive = false;
        
        //Reset flags
        macheteStateChanged = true;
        gnomeStateChanged = false;
        gunStateChanged = false;
        mowerStateChanged = false;
        nukeStateChanged = false;
		
		//Reset game boolean
		PauseGame();
		endGame = false;
		currentScore = 0;
        
        //Reset current score in manager
		Manager.Instance().score = currentScore;
        Debug.Log("manage score " + Manager.Instance().score.ToString());
		currentLife = Manager.Instance().life;
		isPaused = true;
        Manager.Instance().gamePaused = true;
		
		currentDoggyCount = 0;
		
        endGame = false;
		grannyMade = false;
		doggyMade = false;
		fadeInTime = 2.5f;
		currentFadeInTimer = fadeInTime;
		gameTime = 0;
		zombieCountdown = UnityEngine.Random.Range(0.8f,0.2f);
		
		//Reset combo active flags
		comboCount = 0;
		comboActive = false;
		bloodZombieCount = 0;
		comboPointsTotal = 0;
		
		//Setup pauseZombieGen
		pauseZombieGenerationTime = 4.0f;
		currentPauseZombieGenerationTime = pauseZombieGenerationTime;
		pauseZombieGeneration = false;
		
		//Setup the granny gen
		grannyGenerationTimer = 30.0f;
		currentGrannyGenTime = grannyGenerationTimer;
		doCreateGranny = false;
        
        // Blood restarts at half the maximum in the gnome field and at zero in other modes.
        if(gameType == Manager.CORE_GNOMEFIELD)
        {
            currentBloodLevel = maxBloodLevel / 2;
        }
        else
        {
            currentBloodLevel = 0;
        }
		
        currentZombieKills = 0;
        Manager.Instance().ResetCurrentZombieKills();
		
		currentTraineeKills = 0;
		currentFatKills = 0;
		currentGrannyKills = 0;
		currentCatKills = 0;
        currentDoggyKills = 0;
        
        //Reset endscreen ending
        currentEndGameTime = endGameTimer;
        
        if(gameType == Manager.CORE_ADVANCED)
        {
            currentTime = 90.0f;
            timeText.Text = currentTime.ToString();
        }
        else
        {
            timeText.Hide(true);
        }
        
        // Each live zombie is moved to x -750, then KillZombie is called on it.
        for(int i = 0; i < activeZombies.Count; i++)
        {
            activeZombies[i].transform.position = new Vector3(-750, 0, 0);
            activeZombies[i].KillZombie(5, true);
        }
        
		//Sets up trolleys for a new level.
		if(level == 3 && gameType != Manager.CORE_GNOMEFIELD)
		{
			// Only level 3 outside the gnome field has a trolley, so only then is it repositioned.
			PositionTrolleys();
		}
		
        EvacuateDogs();
        trail.DeactivateAllGnomes();
        grannyZombie.Reset();
		tapText.Hide(false);
        countdown.StartCountdown();
		
		//need to reset this in non-dev mode for some unknown reason
		currentFadeInTimer = fadeInTime;
	}
	
	/// <summary>
	/// Counts toward groupSize, then reuses the first pooled zombie: its object is activated, it
	/// gets a random off screen start position, and it moves to activeZombies. With an empty pool a
	/// new zombie is instantiated with the screen bounds; it enters the pool only later, when
	/// deactivated. The next four methods do the same with their own pools.
	/// </summary>
	protected void GenerateGenericZombie()
	{
		groupSize++;
		
        if(genericZombieList.Count == 0)
        {
            GameObject temp = Instantiate(genericZombiePrefab) as GameObject;
            ZombieController zombie = temp.GetComponent<ZombieController>();
            zombie.SetMaxAndMinHeight(CalculateMaxHeight(), CalculateMinHeight());
            zombie.SetStartPosition(GetRandomStartingPos());
            temp.active = true;
            activeZombies.Add(zombie);
        }
        else
        {
            genericZombieList[0].gameObject.active = true;
            genericZombieList[0].SetStartPosition(GetRandomStartingPos());
            activeZombies.Add(genericZombieList[0]);
            genericZombieList.Remove(genericZombieList[0]);
        }
	}
    
    protected void GenerateBimboZombie()
	{
		groupSize++;
		
        if(bimboZombieList.Count == 0)
        {
            GameObject temp = Instantiate(bimboZombiePrefab) as GameObject;
            ZombieController zombie = temp.GetComponent<ZombieController>();
            zombie.SetMaxAndMinHeight(CalculateMaxHeight(), CalculateMinHeight());
            zombie.SetStartPosition(GetRandomStartingPos());
            zombie.gameObject.active = true;
            activeZombies.Add(zombie);
        }
        else
        {
            bimboZombieList[0].gameObject.active = true;
            bimboZombieList[0].SetStartPosition(GetRandomStartingPos());
            activeZombies.Add(bimboZombieList[0]);
            bimboZombieList.Remove(bimboZombieList[0]);
        }
	}
    
    protected void GeneratePunkZombie()
	{
		groupSize++;
		
        if(punkZombieList.Count == 0)
        {
            GameObject temp = Instantiate(punkZombiePrefab) as GameObject;
            ZombieController zombie = temp.GetComponent<ZombieController>();
            zombie.SetMaxAndMinHeight(CalculateMaxHeight(), CalculateMinHeight());
            zombie.SetStartPosition(GetRandomStartingPos());
            zombie.gameObject.active = true;
            activeZombies.Add(zombie);
        }
        else
        {
            punkZombieList[0].gameObject.active = true;
            punkZombieList[0].SetStartPosition(GetRandomStartingPos());
            activeZombies.Add(punkZombieList[0]);
            punkZombieList.Remove(punkZombieList[0]);
        }
	}
    
    protected void GenerateStudentZombie()
	{
		groupSize++;
		
        if(studentZombieList.Count == 0)
        {
            GameObject temp = Instantiate(studentZombiePrefab) as GameObject;
            ZombieController zombie = temp.GetComponent<ZombieController>();
            zombie.SetMaxAndMinHeight(CalculateMaxHeight(), CalculateMinHeight());
            zombie.SetStartPosition(GetRandomStartingPos());
            zombie.gameObject.active = true;
            activeZombies.Add(zombie);
        }
        else
        {
            studentZombieList[0].gameObject.active = true;
            studentZombieList[0].SetStartPosition(GetRandomStartingPos());
            activeZombies.Add(studentZombieList[0]);
            studentZombieList.Remove(studentZombieList[0]);
        }
	}
    
    protected void GenerateFatZombie()
	{
		groupSize++;
		
        if(fatZombieList.Count == 0)
        {
            GameObject temp = Instantiate(fatZombiePrefab) as GameObject;
            ZombieController zombie = temp.GetComponent<ZombieController>();
            zombie.SetMaxAndMinHeight(CalculateMaxHeight(), CalculateMinHeight());
            zombie.SetStartPosition(GetRandomStartingPos());
            zombie.gameObject.active = true;
            activeZombies.Add(zombie);
        }
        else
        {
            fatZombieList[0].gameObject.active = true;
            fatZombieList[0].SetStartPosition(GetRandomStartingPos());
            activeZombies.Add(fatZombieList[0]);
            fatZombieList.Remove(fatZombieList[0]);
        }
	}
    
    /// <summary>
    /// Same as the others, but does not count toward groupSize.
    /// </summary>
    protected void GenerateFastZombie()
	{
        if(fastZombieList.Count == 0)
        {
            GameObject temp = Instantiate(fastZombiePrefab) as GameObject;
            ZombieController zombie = temp.GetComponent<ZombieController>();
            zombie.SetMaxAndMinHeight(CalculateMaxHeight(), CalculateMinHeight());
            zombie.SetStartPosition(GetRandomStartingPos());
            zombie.gameObject.active = true;
            activeZombies.Add(zombie);
        }
        else
        {
            fastZombieList[0].gameObject.active = true;
            fastZombieList[0].SetStartPosition(GetRandomStartingPos());
            activeZombies.Add(fastZombieList[0]);
            fastZombieList.Remove(fastZombieList[0]);
        }
	}
    
    /// <summary>
    /// Raises currentDoggyCount and takes the first pooled dog, or instantiates one with the full
    /// play area bounds. The dog joins doggyZombieActiveList with a random start position.
    /// </summary>
    protected void GenerateDoggyZombie()
	{
        currentDoggyCount++;
        if(doggyZombieList.Count == 0)
        {
            GameObject temp = Instantiate(doggyZombiePrefab) as GameObject;
            DoggyController zombie = temp.GetComponent<DoggyController>();
            zombie.SetScreenBounds(CalculateMaxHorizValue(), CalculateMinHorizValue(), CalculateMaxHeight(), CalculateMinHeight());
            zombie.SetStartPosition(GetRandomStartingPos());
            doggyZombieActiveList.Add(zombie);
        }
        else
        {
            doggyZombieList[0].SetStartPosition(GetRandomStartingPos());
            doggyZombieActiveList.Add(doggyZombieList[0]);
            doggyZombieList.Remove(doggyZombieList[0]);
        }
        
	}
    
    /// <summary>
    /// Does nothing while the granny is already out. Otherwise it marks her active and stops zombie
    /// generation until UpdateAllZombies sees her in position. It also shows the boss warning 50
    /// units below her start height and sends all dogs away.
    /// </summary>
    protected void GenerateGrannyZombie()
    {
        if(grannyActive == false)
        {
            grannyActive = true;
            allowZombieGen = false;
            Vector3 startPos = GetRandomStartingPos();
            grannyZombie.SetStartPosition(startPos);
            // A negative x means she enters from the left, so Begin is passed true as its second
            // argument.
            if(startPos.x < 0)
            {
                bossWarning.Begin(startPos.y - 50, true);
            }
            else
            {
                bossWarning.Begin(startPos.y - 50, false);
            }
            EvacuateDogs();
        }
    }
	
	/// <summary>
	/// Returns a start point just beyond a screen edge. Example for 1024 by 768: x between -912 and
	/// -612 on the left, or 612 to 912 on the right, with y from -192 to 307.2. Straight line maps
	/// always use the left side; centre maps pick a side with even odds. z is set equal to y.
	/// </summary>
	protected Vector3 GetRandomStartingPos()
	{
        float xRange, yRange, zRange;
        if(mapType == MAP_TYPE.MAP_STRAIGHT_LINE)
        {
            xRange = UnityEngine.Random.Range((SCREEN_WIDTH / 2 + 100f) * -1, (SCREEN_WIDTH / 2 + 400f) * -1);
            yRange = UnityEngine.Random.Range((SCREEN_HEIGHT / 2 - (SCREEN_HEIGHT * 0.25f)) * -1, (SCREEN_HEIGHT / 2) - (SCREEN_HEIGHT * 0.1f));
            zRange = yRange;
            return new Vector3(xRange, yRange, zRange);
        }
        else
        {
            int sideValue = UnityEngine.Random.Range(0, 2);
            
            if(sideValue == 0)
            {
                xRange = UnityEngine.Random.Range((SCREEN_WIDTH / 2 + 100f) * -1, (SCREEN_WIDTH / 2 + 400f) * -1);
                yRange = UnityEngine.Random.Range((SCREEN_HEIGHT / 2 - (SCREEN_HEIGHT * 0.25f)) * -1, (SCREEN_HEIGHT / 2) - (SCREEN_HEIGHT * 0.1f));
                zRange = yRange;
            }
            else
            {
                xRange = UnityEngine.Random.Range(SCREEN_WIDTH / 2 + 100f, SCREEN_WIDTH / 2 + 400f);
                yRange = UnityEngine.Random.Range((SCREEN_HEIGHT / 2 - (SCREEN_HEIGHT * 0.25f)) * -1, (SCREEN_HEIGHT / 2) - (SCREEN_HEIGHT * 0.1f));
                zRange = yRange;
            }

            return new Vector3(xRange, yRange, zRange);
        }
	}
    
    //For when the granny boss fight is over, alert all combo words no longer active
    protected void DeactivateAllComboWords()
    {
		// Calls DestroyWord on each word in the juicy, monster, pack kill, Siik and slaughter
		// active lists; this method does not remove them from the lists itself.
		for(int i = 0; i < juicyActiveList.Count; i++)
        {
			juicyActiveList[i].DestroyWord();
		}
        
		for(int i = 0; i < monsterActiveList.Count; i++)
        {
			monsterActiveList[i].DestroyWord();
		}
        
		for(int i = 0; i < packKillActiveList.Count; i++)
        {
			packKillActiveList[i].DestroyWord();
		}
        
		for(int i = 0; i < siikActiveList.Count; i++)
        {
			siikActiveList[i].DestroyWord();
		}
        
		for(int i = 0; i < slaughterActiveList.Count; i++)
        {
			slaughterActiveList[i].DestroyWord();
		}
    }
    
	/// <summary>
	/// Adds one moving scenery object for the current level. It reuses the first pooled object
	/// after calling Init, or instantiates a new one when the pool is empty. Level 1 chooses
	/// between two parallax objects, level 3 among three litter kinds, and level 5 always uses fog;
	/// any other level adds nothing.
	/// </summary>
	protected void GenerateForegroundObject()
	{
		if(level == 1)
		{
			//Pick one of the two foreground objects
			int value = UnityEngine.Random.Range(0,2);
			
			if(value == 0)
			{
				if(availableForegroundObjects.Count == 0)
		        {
		            GameObject temp = Instantiate(paralaxObjectPrefab) as GameObject;
		            ParalaxForegroundScript movingObject = temp.GetComponent<ParalaxForegroundScript>();
		            activeForegroundObjects.Add(movingObject);
		        }
		        else
		        {
					availableForegroundObjects[0].Init();
		            activeForegroundObjects.Add(availableForegroundObjects[0]);
		            availableForegroundObjects.RemoveAt(0);
		        }
			}
			else
			{
				if(availableForegroundObjects2.Count == 0)
		        {
		            GameObject temp = Instantiate(paralaxObjectPrefab2) as GameObject;
		            ParalaxForegroundScript movingObject = temp.GetComponent<ParalaxForegroundScript>();
		            activeForegroundObjects2.Add(movingObject);
		        }
		        else
		        {
					availableForegroundObjects2[0].Init();
		            activeForegroundObjects2.Add(availableForegroundObjects2[0]);
		            availableForegroundObjects2.RemoveAt(0);
		        }
			}
		}
		else if (level == 3)
		{
			// Integer Random.Range excludes 3, giving 0, 1 or 2, each with a one in three chance.
			int value = UnityEngine.Random.Range(0,3);
			
			if(value == 0)
			{
				if(availableLitter1.Count == 0)
		        {
		            GameObject temp = Instantiate(litter1Prefab) as GameObject;
		            LitterScript movingObject = temp.GetComponent<LitterScript>();
		            activeLitter1.Add(movingObject);
		        }
		        else
		        {
					availableLitter1[0].Init();
		            activeLitter1.Add(availableLitter1[0]);
		            availableLitter1.RemoveAt(0);
		        }
			}
			else if (value == 1)
			{
				if(availableLitter2.Count == 0)
		        {
		            GameObject temp = Instantiate(litter2Prefab) as GameObject;
		            LitterScript movingObject = temp.GetComponent<LitterScript>();
		            activeLitter2.Add(movingObject);
		        }
		        else
		        {
					availableLitter2[0].Init();
		            activeLitter2.Add(availableLitter2[0]);
		            availableLitter2.RemoveAt(0);
		        }
			}
			else
			{
				if(availableLitter3.Count == 0)
		        {
		            GameObject temp = Instantiate(litter3Prefab) as GameObject;
		            LitterScript movingObject = temp.GetComponent<LitterScript>();
		            activeLitter3.Add(movingObject);
		        }
		        else
		        {
					availableLitter3[0].Init();
		            activeLitter3.Add(availableLitter3[0]);
		            availableLitter3.RemoveAt(0);
		        }
			}
		}
		else if(level == 5)
		{
			if(availableFog.Count == 0)
			{
				GameObject temp = Instantiate(graveyardFog) as GameObject;
				GraveyardParalaxScript movingObject = temp.GetComponent<GraveyardParalaxScript>();
				activeFog.Add(movingObject);
			}
			else
			{
				availableFog[0].Init();
				activeFog.Add(availableFog[0]);
				availableFog.RemoveAt(0);
			}
		}
	}
	
	/// <summary>
	/// Writes score and blood to Manager, raises the high score for the current mode, then calls
	/// Manager.Instance().Save(). Default mode keeps a single survival high score. The advanced,
	/// gnome field and Lich Master modes keep separate outside and inside scores, chosen by map
	/// type. A high score changes only when beaten, not when equalled.
	/// </summary>
	protected void SaveGame()
	{
		Manager.Instance().score = currentScore;
        Manager.Instance().SetBloodLevel(currentBloodLevel);
		
		//Survival Mode
		if(gameType == Manager.CORE_DEFAULT)
		{
			if(currentScore > Manager.Instance().survivalHighScore)
			{
				Manager.Instance().survivalHighScore = currentScore;
			}
		}
		else if(gameType == Manager.CORE_ADVANCED)
		{
			if(mapType == MAP_TYPE.MAP_STRAIGHT_LINE)
			{
				if(currentScore > Manager.Instance().outsideHighscore)
				{
					Manager.Instance().outsideHighscore = currentScore;
				}
			}
			else
			{
				if(currentScore > Manager.Instance().insideHighscore)
				{
					Manager.Instance().insideHighscore = currentScore;
				}
			}
		}
		else if(gameType == Manager.CORE_GNOMEFIELD)
		{
			if(mapType == MAP_TYPE.MAP_STRAIGHT_LINE)
			{
				if(currentScore > Manager.Instance().gnomefieldOutsideHighscore)
				{
					Manager.Instance().gnomefieldOutsideHighscore = currentScore;
				}
			}
			else
			{
				if(currentScore > Manager.Instance().gnomefieldInsideHighscore)
				{
					Manager.Instance().gnomefieldInsideHighscore = currentScore;
				}
			}
		}
		else if(gameType == Manager.CORE_LICH_MASTER)
		{
			if(mapType == MAP_TYPE.MAP_STRAIGHT_LINE)
			{
				if(currentScore > Manager.Instance().licheMasterOutsideHighscore)
				{
					Manager.Instance().licheMasterOutsideHighscore = currentScore;
				}
			}
			else
			{
				if(currentScore > Manager.Instance().licheMasterInsideHighscore)
				{
					Manager.Instance().licheMasterInsideHighscore = currentScore;
				}
			}
		}
		Manager.Instance().Save();
	}
	
	protected void PlayRandomZombieSound()
	{
		//Give this a 30% chance to play
		int value = UnityEngine.Random.Range(0,18);
		// Range(0,18) yields 0 to 17. Cases 0 to 4 cover five of the eighteen outcomes, and the
		// car sound has two of them, so the car plays about 11% of the time and the horn, scream
		// and ambulance about 5.6% each. A sound that is already playing is not restarted.
		switch(value)
		{
			case 0: if(carSound.isPlaying == false)
						carSound.Play();
					break;
			case 1: if(hornSound.isPlaying == false)
						hornSound.Play();
					break;
			case 2: if(screamSound.isPlaying == false)
						screamSound.Play();
					break;
			case 3: if(carSound.isPlaying == false)
						carSound.Play();
					break;
			case 4: if(ambulanceSound.isPlaying == false)
						ambulanceSound.Play();
					break;
		}
		
		// Range(0,8) yields 0 to 7, and 0 plays nothing, so each of the seven zombie sounds has a
		// one in eight chance per call.
		int value2 = UnityEngine.Random.Range(0,8);
		switch(value2)
		{
			case 1: if(zombieSound1.isPlaying == false)
						zombieSound1.Play();
					break;
			case 2: if(zombieSound2.isPlaying == false)
						zombieSound2.Play();
					break;
			case 3: if(zombieSound3.isPlaying == false)
						zombieSound3.Play();
					break;
			case 4: if(zombieSound4.isPlaying == false)
						zombieSound4.Play();
					break;
			case 5: if(zombieSound5.isPlaying == false)
						zombieSound5.Play();
					break;
			case 6: if(zombieSound6.isPlaying == false)
						zombieSound6.Play();
					break;
			case 7: if(zanZombie.isPlaying == false)
						zanZombie.Play();
					break;
		}
	}
    
    /// <summary>
    /// Calls PrivateUpdate once on every active combo word, skipping null entries, then has the
    /// trail update its splatters.
    /// </summary>
    protected void UpdateSplattersAndCombos()
    {
        for(int i = 0; i < juicyActiveList.Count; i++)
        {
            if(juicyActiveList[i] != null)
            {
                juicyActiveList[i].PrivateUpdate();
            }
        }
        
        for(int i = 0; i < groovyActiveList.Count; i++)
        {
            if(groovyActiveList[i] != null)
            {
                groovyActiveList[i].PrivateUpdate();
            }
        }
        
        for(int i = 0; i < packKillActiveList.Count; i++)
        {
            if(packKillActiveList[i] != null)
            {
                packKillActiveList[i].PrivateUpdate();
            }
        }
        
        for(int i = 0; i < monsterActiveList.Count; i++)
        {
            if(monsterActiveList[i] != null)
            {
                monsterActiveList[i].PrivateUpdate();
            }
        }
        
        for(int i = 0; i < graveyardActiveList.Count; i++)
        {
            if(graveyardActiveList[i] != null)
            {
                graveyardActiveList[i].PrivateUpdate();
            }
        }
        
        for(int i = 0; i < siikActiveList.Count; i++)
        {
            if(siikActiveList[i] != null)
            {
                siikActiveList[i].PrivateUpdate();
            }
        }
        
        for(int i = 0; i < slaughterActiveList.Count; i++)
        {
            if(slaughterActiveList[i] != null)
            {
                slaughterActiveList[i].PrivateUpdate();
            }
        }

        trail.UpdateSplatters();
    }
    
    /// <summary>
    /// Updates the active zombies and dogs, skipping nulls, then the granny if she is out. While
    /// she walks in, the boss warning keeps updating. Once she is in position, zombie generation is
    /// allowed again and the warning is stopped, on every frame she stays there.
    /// </summary>
    protected void UpdateAllZombies()
    {
        for(int i = 0; i < activeZombies.Count; i++)
        {
			if(activeZombies[i] != null)
			{
				activeZombies[i].PrivateUpdate();
			}
        }
        
        for(int i = 0; i < doggyZombieActiveList.Count; i++)
        {
			if(doggyZombieActiveList[i] != null)
			{
				doggyZombieActiveList[i].PrivateUpdate();
			}
        }
        
        if(grannyActive)
        {
            grannyZombie.PrivateUpdate();
            if(grannyZombie.GetIsInPosition() == false)
            {
                bossWarning.PrivateUpdate();
            }
            else
            {
                allowZombieGen = true;
                bossWarning.Stop();
            }
        }
    }
    
    //Start game pressed
    public void StartGamePressed()
    {
        // Ignored unless the round is paused and not over; otherwise it hides the tap prompt and
        // starts the countdown.
        if(isPaused && !endGame)
        {
			tapText.Hide(true);
			countdown.Activate();
		}
	}
	
	/// <summary>
	/// Coroutine that pulses a sprite for about one second. It grows by bounceSpeed per frame until
	/// its x scale passes maxScale, shrinks until it drops below minScale, and repeats. At the end
	/// the scale snaps back to 1 and the direction resets to growing. Example with the callers'
	/// values: growing from scale 1 by 0.05 a frame passes 1.5 after about eleven frames. A call
	/// made while another bounce runs ends at once with no effect.
	/// </summary>
	protected IEnumerator BounceSprite(PackedSprite sprite, float maxScale, float minScale, float bounceSpeed)
    {
        if(isBouncing == false)
        {
            isBouncing = true;
            bounceTimer = 1.0f;
            while(bounceTimer > 0)
            {
                bounceTimer -= Time.deltaTime;

                if(sprite.transform.localScale.x < maxScale && expand == true)
                {
                    Vector3 scale = sprite.transform.localScale;
                    scale.x += bounceSpeed;
                    scale.y += bounceSpeed;
                    sprite.transform.localScale = scale;

                    if(scale.x > maxScale)
                    {
                        expand = false;
                        contract = true;
                    }
                }
                else if(sprite.transform.localScale.x > minScale && contract == true)
                {
                    Vector3 scale = sprite.transform.localScale;
                    scale.x -= bounceSpeed;
                    scale.y -= bounceSpeed;
                    sprite.transform.localScale = scale;

                    if(scale.x < minScale)
                    {
                        expand = true;
                        contract = false;
                    }
                }
                // Yielding waits one frame, so bounceTimer counts down by real frame time.
                yield return 0;
            }

            sprite.transform.localScale = new Vector3(1, 1, 1);
            expand = true;
            contract = false;
            isBouncing = false;
        }
    }
    
    /// <summary>
    /// Records the laser gate state that SetWeaponAsGnome reads. When the gate stops, its button is
    /// set to toggle state 0; when it starts, the laser sword button is set to toggle state 1.
    /// </summary>
    public void SetIsLaserGateRunning(bool isRunning)
    {
    	laserGateRunning = isRunning;
    	if(isRunning==false)
    	{
    		laserGateButton.SetToggleState(0);
    	}
    	else
    	{
    		laserSwordButton.SetToggleState(1);
    	}
    }
    
	/// <summary>
	/// Moves the single trolley to one of four fixed spawn points, resets it, clears any pending
	/// respawn countdown and starts its BlinkIn coroutine. Each Vector4 built from a Vector3 gets w
	/// = 0, and it converts back to Vector3 on assignment, dropping w.
	/// </summary>
	protected void PositionTrolleys()
	{
		//Acceptable spawn points in the collider based on rigidbody size
		Vector4 spawnPoint1 = new Vector3(29.64177f, 19.44873f, 19.44873f);
		Vector4 spawnPoint2 = new Vector3(124.1263f, 131.5173f, 131.5173f);
		Vector4 spawnPoint3 = new Vector3(-212.0149f, 179.1428f, 179.1428f);
		Vector4 spawnPoint4 = new Vector3(-167.7573f, -43.5529f, -43.5529f);
		
		// Integer Range(1,5) gives 1 to 4, a one in four chance for each spawn point.
		int value = UnityEngine.Random.Range(1, 5);
		switch(value)
		{
			case 1: trolley.transform.position = spawnPoint1;
				break;
			case 2: trolley.transform.position = spawnPoint2;
				break;
			case 3: trolley.transform.position = spawnPoint3;
				break;
			case 4: trolley.transform.position = spawnPoint4;
				break;
		}
		
		trolley.Reset();
		doCountdownToTrolleyRespawn = false;
		
		StartCoroutine(trolley.BlinkIn());
	}
	
	/// <summary>
	/// Parks the trolley far outside the view rather than disabling it.
	/// </summary>
	protected void RemoveTrolleys()
	{
		//Go offscreen on the z axis.
		trolley.gameObject.transform.position = new Vector3(-2000, 2000, -1000);
	}
	
	/// <summary>
	/// Reloads the twenty second respawn time and sets the countdown flag that PositionTrolleys
	/// clears.
	/// </summary>
	public void StartTrolleyRespawnTime()
	{
		currentTrolleyRespawnTime = trolleyRespawnTime;
		doCountdownToTrolleyRespawn = true;
	}
}
