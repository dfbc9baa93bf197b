/*
 * Runs the game's main menu scene. On a first launch it plays a two-stage splash sequence. It then
 * walks the player through the scene, game-type and level selection panels, and loads the game
 * level behind a loading screen that shows a random quote. Most lasting state lives in
 * Manager.Instance(), which this class reads and writes: purchase status, chosen scene, game and
 * map type, weapon HUD and kill total. Panel changes go through panelManager by panel name. Update
 * drives the per-frame timers, and the purchase and restore handlers raise a connecting panel that
 * the result handlers later dismiss.
 */
using UnityEngine;
using System.Collections;
using System;

public class MainMenuController : MonoBehaviour {

	//
	// Members
	//
	public PackedSprite	openFeintButtonOnSprite;
	/// <summary>
	/// The on sprite is shown briefly after the button press; Update swaps back to the off sprite
	/// when its two-second countdown runs out.
	/// </summary>
	public PackedSprite	openFeintButtonOffSprite;
	
	/// <summary>
	/// Deactivated in Start and re-enabled by SetUpLoadingScreen just before a level load.
	/// </summary>
	public PackedSprite	loadingScreenSprite;

	public UIButton 	logo;
	/// <summary>
	/// Shown instead of the static logo only when SetRank has given the top rank.
	/// </summary>
	public UIButton 	animatedLogo;
	
	/// <summary>
	/// These five lines hold the loading-screen quote, and SetRandomQuote overwrites all five each
	/// time.
	/// </summary>
	public SpriteText 	loadingLine1;
	public SpriteText 	loadingLine2;
	public SpriteText 	loadingLine3;
	public SpriteText 	loadingLine4;
	public SpriteText 	loadingLine5;
	
	/// <summary>
	/// Filled by SetRank; Start then reads it back to choose which logo to show.
	/// </summary>
	public SpriteText 	rankText;
	
	/// <summary>
	/// Switches menu panels by name. Several methods branch on CurrentPanel.name, so the panel
	/// names in the scene must match the strings used here.
	/// </summary>
	public UIPanelManager 	panelManager;
		
	/// <summary>
	/// Snapping lists; each list's SnappedItem.Index picks the action taken in OKButtonPressed.
	/// </summary>
	public UIScrollList		sceneSelectList;
	public UIScrollList		gameSelectList;
	public UIScrollList		levelSelectList;
	
	/// <summary>
	/// Offered whenever a gated option is chosen without the first upgrade purchased.
	/// </summary>
	public UIBistateInteractivePanel	purchaseUpgrade1Panel;
	
	public UIBistateInteractivePanel	restorePanel;
	public UIBistateInteractivePanel	restoreResultPanel;
	public SpriteText					restoreText;
	
	/// <summary>
	/// Lock overlays, hidden by Start or by RemoveUpgrade1LockedImages once the first upgrade is
	/// owned.
	/// </summary>
	public PackedSprite	shoppingSceneLocked;
	public PackedSprite	graveyardLocked;
	public PackedSprite	gnomefieldLocked;
	public PackedSprite	licheMasterLocked;
	
	public UIBistateInteractivePanel	quitPanel;
	
	/// <summary>
	/// Slide-in drawer for picking the weapon HUD. Its GameObject is active only while one of the
	/// three selection panels is current.
	/// </summary>
	public UIBistateInteractivePanel	armory;
	public PackedSprite					nanoHUDLocked;
	public PackedSprite					nanoHUDOn;
	public PackedSprite					homewaresOn;
	public PackedSprite					armoryArrow;
	
	/// <summary>
	/// Set when a purchase or restore request starts; while it is true, Update spins
	/// connectingImage.
	/// </summary>
	bool						doConnect;
	/// <summary>
	/// Degrees taken off the spinner's z angle each frame.
	/// </summary>
	float						loadingRotStep;
	public UIBistateInteractivePanel	connectingPanel;
	public PackedSprite 				connectingImage;
	
	public UIBistateInteractivePanel	failedPurchasePanel;
	public SpriteText					errorText;
	
	public UIBistateInteractivePanel	successPurchasePanel;
	
	/// <summary>
	/// Weapon HUD choice as stored by Manager: 1 is homewares and 2 is the nano HUD. Any other
	/// value leaves both selected-state sprites as they are.
	/// </summary>
	int 							weaponHUD;
	
	float							playButtonCountdown;
	float							openFeintButtonCountdown;

	/// <summary>
	/// Splash timer in seconds, starting at 5. The first splash panel hands over at
	/// zendenorSwitchTime (2.5), and the main menu appears at 0.
	/// </summary>
	float							countDown;
	float							zendenorSwitchTime;
	/// <summary>
	/// Guards the one-time switch to the second splash panel.
	/// </summary>
	bool							hasSwitched;
	
	public AudioSource				slice1;
	public AudioSource				slice2;

	public AudioSource			armoryOn;
	public AudioSource			armoryOff;
	
	/// <summary>
	/// Stops the final splash step from firing again once slice2 has been started.
	/// </summary>
	bool							slice2Started;

	/// <summary>
	/// Copied once in Start. The stored flag gets set during the splash, but this copy keeps the
	/// splash running for the rest of this scene visit.
	/// </summary>
	bool							splashBeenSeen;
	bool							mainMenuLoaded;

	/// <summary>
	/// True while the armory drawer is brought in. After Start, only ToggleArmory changes it.
	/// </summary>
	bool							armoryOpen;
	
	public AudioSource				screamSound;
	public AudioSource				carSound;
	public AudioSource				hornSound;
	public AudioSource				ambulanceSound;
	
	/// <summary>
	/// Interval in seconds between ambient sound rolls, and the time left until the next roll.
	/// </summary>
	float soundPlayTime;
	float currentSoundPlayTime;
	
	//
	// Unity Interface
	//
	void Start ()
	{
		// Keeps the screen from dimming on the menu; the lines below turn off autorotation to
		// every orientation.
		iPhoneSettings.screenCanDarken = false;

		iPhoneKeyboard.autorotateToLandscapeLeft	= false;
		iPhoneKeyboard.autorotateToLandscapeRight	= false;
		iPhoneKeyboard.autorotateToPortrait			= false;
		iPhoneKeyboard.autorotateToPortraitUpsideDown= false;
		
		
		// Two-second countdowns. The button one is reset to this value each time it expires in
		// Update.
		playButtonCountdown 			= 2.0f;
		openFeintButtonCountdown = 2.0f;
		
		// The loading screen stays off until a level is about to load.
		loadingScreenSprite.gameObject.SetActiveRecursively(false);
		
		countDown = 5.0f;
		zendenorSwitchTime = 2.5f;
		
		hasSwitched = 	false;
		slice2Started =	false;
		
		// SetRank must run before the rank text is compared below, because that comparison picks
		// the logo.
		SetRank();
		
		// Decides whether Update plays the splash sequence or goes straight to the main menu.
		splashBeenSeen = Manager.Instance().GetSplashScreenSeen();
		
		mainMenuLoaded = false;
		
		if( rankText.Text == "BARACK EMBALMER" )
		{
			animatedLogo.Hide(false);
		}
		else
		{
			logo.Hide(false);
			animatedLogo.Hide(true);
		}
		
		// Owners of the first upgrade start with every lock overlay hidden; otherwise the overlays
		// stay as placed in the scene.
		if( Manager.Instance().GetIsUpdateOnePurchased() )
		{
			shoppingSceneLocked.Hide(true);
			graveyardLocked.Hide(true);
			gnomefieldLocked.Hide(true);
			licheMasterLocked.Hide(true);
			nanoHUDLocked.Hide(true);
		}
		
		// Shows the saved HUD choice on the armory's selected-state sprites; UpdateArmory repeats
		// the same mapping after a change.
		weaponHUD = Manager.Instance().GetWeaponHUD();
		
		if( weaponHUD == 1 )
		{
			homewaresOn.Hide(false);
			nanoHUDOn.Hide(true);
		}
		else if( weaponHUD == 2 )
		{
			homewaresOn.Hide(true);
			nanoHUDOn.Hide(false);
		}
		
		armoryOpen = false;
		
		doConnect = false;
		loadingRotStep = 5.0f;
		
		// Both start at 0.5 s, so the first ambient roll comes about half a second after the scene
		// starts.
		currentSoundPlayTime = soundPlayTime = 0.5f;
	}
	
	void Update()
	{
		// Counts down only while the on sprite is showing. About two seconds after the press shows
		// it, the sprite is swapped back and the timer is reset for the next press.
		if( openFeintButtonOnSprite.IsHidden() == false )
		{
			openFeintButtonCountdown -= Time.deltaTime;
	
			if( openFeintButtonCountdown <= 0 )
			{
				openFeintButtonCountdown = 2.0f;
				openFeintButtonOnSprite.Hide(true);
				openFeintButtonOffSprite.Hide(false);
			}
		}
		
		// On Android the back key arrives as KeyCode.Escape. It asks for confirmation through
		// quitPanel rather than quitting directly.
		if( Application.platform == RuntimePlatform.Android )
		{
			if( Input.GetKeyDown( KeyCode.Escape ) )
			{
				quitPanel.BringIn();
			}
		}
		
		// Splash path, taken only when the splash had not been seen before this scene loaded.
		// Example: countDown starts at 5, so after about 2.5 s the second splash panel comes in.
		// After about 5 s the main menu comes in with slice2 and the scream sound. ScreenPressed
		// shortens either wait.
		if( splashBeenSeen == false )
		{
			// Stores the seen flag during the splash, so the next visit skips it even if the
			// player leaves before it ends.
			Manager.Instance().SetSplashScreenSeen(true);
			
			countDown -= Time.deltaTime;
			
			if( ( hasSwitched == false ) && ( countDown <= zendenorSwitchTime ) )
			{
				hasSwitched = true;
				
				// The slice sound plays only if the first splash is still the current panel.
				if( panelManager.CurrentPanel.name == "Zendenor Splash Panel" )
				{
					slice1.Play();
				}
				panelManager.BringIn("Zombie Juice Splash Panel");
			}
			
			// slice2Started is what makes this fire once; the isPlaying check alone would let it
			// repeat after the sound ends.
			if( ( countDown <= 0 ) && ( slice2.isPlaying == false ) && ( slice2Started == false ) )
			{
				slice2.Play();
				slice2Started = true;
				panelManager.BringIn("MainMenuPanel");
				screamSound.Play();
			}
		}
		else
		{
			// Later visits: DismissImmediate clears whatever panel the scene started on without a
			// transition, then the main menu is brought in. This happens once per scene load.
			if( mainMenuLoaded == false )
			{
				mainMenuLoaded = true;
				panelManager.DismissImmediate();
				panelManager.BringIn("MainMenuPanel");
			}
		}
		
		// The armory is available on the three selection panels. On any other panel it is closed
		// and then deactivated.
		if( ( ( panelManager.CurrentPanel.name == "Game Type Select Panel"  )||
			( panelManager.CurrentPanel.name == "Scene Select Panel"  )||
	  	  	( panelManager.CurrentPanel.name == "Level Select Panel"  )  ) )
		{
			// Only activates when inactive, so SetActiveRecursively runs once per entry rather
			// than every frame.
			if( armory.gameObject.active == false )
			{
				armory.gameObject.SetActiveRecursively(true);
			}
		}
		else
		{
			// Closing first starts the dismiss transition, and the check below waits for it to
			// end.
			if( armoryOpen == true )
			{
				ToggleArmory();
			}
			
			// Deactivation waits for the dismiss transition to finish; otherwise the drawer would
			// vanish mid-slide.
			if( ( armory.IsTransitioning == false ) && ( armory.gameObject.active == true ) )
			{
				armory.gameObject.SetActiveRecursively(false);	
			}
		}
		
		// Turns the connecting image by loadingRotStep degrees per frame while a request is in
		// progress, so its speed follows the frame rate.
		if( doConnect == true )
		{
			Vector3 rotVector = connectingImage.transform.localEulerAngles;
			rotVector.z -= loadingRotStep;
			if( rotVector.z > 360 )
			{
				rotVector.z = 0;
			}
			connectingImage.transform.localEulerAngles = rotVector;
		}
		
		// Ambient roll: every soundPlayTime seconds an integer from 0 to 49 is drawn, since the
		// integer Random.Range excludes its upper bound. Values 0–2 play the car (3 in 50), 3–4
		// the horn, 5 the scream and 6–7 the ambulance. Values 8–49 play nothing, so 42 of 50
		// rolls, or 84%, are silent. A sound that is already playing is not restarted.
		if( currentSoundPlayTime > 0 )
		{
			currentSoundPlayTime -= Time.deltaTime;
		}
		else
		{
			currentSoundPlayTime = soundPlayTime;
			int randomSound = UnityEngine.Random.Range(0,50);
			
			if( ( randomSound == 0 )||( randomSound == 1 )||( randomSound == 2 ) )
			{
				if( carSound.isPlaying == false )
				{
					carSound.Play();
				}
			}
			else if( randomSound == 3 || randomSound == 4 )
			{
				if( hornSound.isPlaying == false )
				{
					hornSound.Play();
				}
			}
			else if( randomSound == 5 )
			{
				if( screamSound.isPlaying == false )
				{
					screamSound.Play();
				}
			}
			else if( randomSound == 6 || randomSound == 7 )
			{
				if( ambulanceSound.isPlaying == false )
				{
					ambulanceSound.Play();
				}
			}
		}
	}
	
	public void YesQuit()
	{
		// Confirmation from quitPanel; Application.Quit has no effect inside the editor.
		Application.Quit();
	}
	
	public void NoQuit()
	{
		quitPanel.Dismiss();	
	}

	/// <summary>
	/// Moves from the main menu to scene selection and scrolls the scene list to item 1, which
	/// OKButtonPressed maps to the shopping scene.
	/// </summary>
	public void PlayPressed()
	{
		panelManager.Dismiss();	
		panelManager.BringIn( "Scene Select Panel" );
		
		sceneSelectList.ScrollToItem( 1, .1f );
	}
	
	/// <summary>
	/// Shows the on sprite, which Update reverts after two seconds, and opens the collections
	/// panel.
	/// </summary>
	public void OpenFeintPressed()
	{
		openFeintButtonOnSprite.Hide(false);
		openFeintButtonOffSprite.Hide(true);
		panelManager.Dismiss();	
		panelManager.BringIn( "Collections Panel" );
	}
	
	/// <summary>
	/// Urban needs no purchase, unlike the shopping and graveyard scenes below. The armory is
	/// closed first so it does not stay open over the next panel.
	/// </summary>
	public void SetSceneAsUrban()
	{
		if( armoryOpen == true )
		{
			ToggleArmory();
		}
		
		Manager.Instance().SetSceneAsUrban();
		GoToGameTypeSelect();
	}
	
	/// <summary>
	/// Without the first upgrade the player stays on scene selection, and the purchase offer is
	/// shown instead.
	/// </summary>
	public void SetSceneAsShopping()
	{
		if( armoryOpen == true )
		{
			ToggleArmory();
		}
		
		if( Manager.Instance().GetIsUpdateOnePurchased() )
		{
			Manager.Instance().SetSceneAsShopping();
			GoToGameTypeSelect();
		}
		else
		{
			purchaseUpgrade1Panel.BringIn();
		}
	}
	
	public void SetSceneAsGraveyard()
	{
		if( armoryOpen == true )
		{
			ToggleArmory();
		}
		
		if( Manager.Instance().GetIsUpdateOnePurchased() )
		{
			Manager.Instance().SetSceneAsGraveyard();
			GoToGameTypeSelect();
		}
		else
		{
			purchaseUpgrade1Panel.BringIn();
		}
	}
	
	/// <summary>
	/// Scrolls the game type list to item 1, which OKButtonPressed maps to LastStandPressed, before
	/// the panel comes in.
	/// </summary>
	private void GoToGameTypeSelect()
	{
		gameSelectList.ScrollToItem( 1, .1f );
		panelManager.Dismiss();	
		panelManager.BringIn("Game Type Select Panel");
	}
	
	/// <summary>
	/// Survival skips level selection: it sets the default game type and the straight-line map,
	/// then loads at once. The loading screen is turned on first so it is on screen during the
	/// load. Both switch branches load the same level.
	/// </summary>
	public void SurvivalPressed()
	{
		if( armoryOpen == true )
		{
			ToggleArmory();
		}
		
		SetUpLoadingScreen();
		Manager.Instance().SetGameType(Manager.CORE_DEFAULT);
		Manager.Instance().SetMapType(GameManager.MAP_TYPE.MAP_STRAIGHT_LINE);
		
		switch( Manager.Instance().GetScene() )
		{
		case 1: //Shopping
			Application.LoadLevel("Outside Level 1");
			break;
		default:
			Application.LoadLevel("Outside Level 1");
			break;
		}
		
	}
	
	/// <summary>
	/// Sets only the game type. On the level select panel, OutsidePressed or InsidePressed then
	/// sets the map type and loads the level.
	/// </summary>
	public void LastStandPressed()
	{
		if( armoryOpen == true )
		{
			ToggleArmory();
		}
		
		Manager.Instance().SetGameType(Manager.CORE_ADVANCED);
		panelManager.Dismiss();	
		panelManager.BringIn("Level Select Panel");
		
		levelSelectList.ScrollToItem( 0, .1f );
	}
	
	/// <summary>
	/// Gated on the first upgrade, the same way as the shopping scene.
	/// </summary>
	public void GnomefieldPressed()
	{
		if( armoryOpen == true )
		{
			ToggleArmory();
		}
		
		if( Manager.Instance().GetIsUpdateOnePurchased() )
		{
			Manager.Instance().SetGameType(Manager.CORE_GNOMEFIELD);
			panelManager.Dismiss();	
			panelManager.BringIn("Level Select Panel");
	
			levelSelectList.ScrollToItem( 0, .1f );
		}
		else
		{
			purchaseUpgrade1Panel.BringIn();
		}
	}
	
	public void LicheMasterPressed()
	{
		if( armoryOpen == true )
		{
			ToggleArmory();
		}
		
		if( Manager.Instance().GetIsUpdateOnePurchased() )
		{
			Manager.Instance().SetGameType(Manager.CORE_LICH_MASTER);
			panelManager.Dismiss();	
			panelManager.BringIn("Level Select Panel");
			
			levelSelectList.ScrollToItem( 0, .1f );
		}
		else
		{
			purchaseUpgrade1Panel.BringIn();
		}
	}
	
	/// <summary>
	/// Relies on the game type set earlier by LastStandPressed, GnomefieldPressed or
	/// LicheMasterPressed; only the map type is set here.
	/// </summary>
	public void InsidePressed()
	{
		if( armoryOpen == true )
		{
			ToggleArmory();
		}
		
		SetUpLoadingScreen();
		Manager.Instance().SetMapType(GameManager.MAP_TYPE.MAP_CENTRE);
		
		switch( Manager.Instance().GetScene() )
		{
		case 1: //Shopping
			Application.LoadLevel("Outside Level 1");
			break;
		default:
			Application.LoadLevel("Outside Level 1");
			break;
		}
	}
	
	/// <summary>
	/// Same as InsidePressed except for the straight-line map.
	/// </summary>
	public void OutsidePressed()
	{
		if( armoryOpen == true )
		{
			ToggleArmory();
		}
		
		SetUpLoadingScreen();
		Manager.Instance().SetMapType(GameManager.MAP_TYPE.MAP_STRAIGHT_LINE);
		
		switch( Manager.Instance().GetScene() )
		{
		case 1: //Shopping
			Application.LoadLevel("Outside Level 1");
			break;
		default:
			Application.LoadLevel("Outside Level 1");
			break;
		}
	}
	
	//
	// Private methods
	//
	private void SetUpLoadingScreen()
	{
		loadingScreenSprite.gameObject.SetActiveRecursively(true);
		SetRandomQuote();
	}
	
	/// <summary>
	/// Picks one of 80 quotes: Random.Range(0, 80) returns 0 to 79, and each value has its own
	/// case. Every case assigns all five lines, blank strings included, so no text from an earlier
	/// quote is left behind. A new quote needs both its own case and a higher upper bound here.
	/// </summary>
	private void SetRandomQuote()
	{
		int randomQuote = UnityEngine.Random.Range( 0, 80 );
		
		switch( randomQuote )
		{
			case 0:
				loadingLine1.Text = "PRO TIP HOT SHOT:";
				loadingLine2.Text = "THE GAS";
				loadingLine3.Text = "WILL SAVE YOUR";
				loadingLine4.Text = "BUTT... NO POINTS FOR";
				loadingLine5.Text = "THAT THOUGH!";
			break;
			
			case 1:
				loadingLine1.Text = "GET BEHIND US";
				loadingLine2.Text = "AT ZENDENOR STUDIOS";
				loadingLine3.Text = "ON FACEBOOK";
				loadingLine4.Text = "AND TWITTER!";
				loadingLine5.Text = "";
			break;
			
			case 2:
				loadingLine1.Text = "VISIT";
				loadingLine2.Text = "OURGAMES.EXAMPLE";
				loadingLine3.Text = "TO CHECK OUT ALL";
				loadingLine4.Text = "OUR UPCOMING";
				loadingLine5.Text = "GAMES!";
			break;
			
			case 3:
				loadingLine1.Text = "IF YOU RATE THIS";
				loadingLine2.Text = "GAME 5 STARTS...";
				loadingLine3.Text = "I MAY NOT EAT YOUR";
				loadingLine4.Text = "BRAINS...";
				loadingLine5.Text = "TODAY...";
			break;
			
			case 4:
				loadingLine1.Text = "HAVE YOU PLAYED";
				loadingLine2.Text = "THE NEW";
				loadingLine3.Text = "FRONT-SCROLLER";
				loadingLine4.Text = "HOT TAIL?";
				loadingLine5.Text = "SWEET GAME MAN!";
			break;
			
			case 5:
				loadingLine1.Text = "THINK URBAN IS FUN?";
				loadingLine2.Text = "KEEP YOUR EYE OUT";
				loadingLine3.Text = "FOR THE NEXT";
				loadingLine4.Text = "JUICE-ALICIOUS UPDATE";
				loadingLine5.Text = "COMING SOON!";
			break;
			
			case 6:
				loadingLine1.Text = "WANT ANOTHER";
				loadingLine2.Text = "GREAT GAME FOR";
				loadingLine3.Text = "THIS DEVICE?";
				loadingLine4.Text = "GET 'HOT TAIL'!";
				loadingLine5.Text = "";
			break;
			
			case 7:
				loadingLine1.Text = "BUY HOT TAIL ";
				loadingLine2.Text = "TODAY AND HELP";
				loadingLine3.Text = "SAVE YOUR BEST FRIEND";
				loadingLine4.Text = "HAROLD FROM ";
				loadingLine5.Text = "HIS FIERY FOE!";
			break;
			
			case 8:
				loadingLine1.Text = "CHECK OUT THE";
				loadingLine2.Text = "'OFFICIAL ZOMBIE ";
				loadingLine3.Text = "JUICE TRAILER' ON";
				loadingLine4.Text = "YOUTUBE NOW!";
				loadingLine5.Text = "";
			break;
			
			case 9:
				loadingLine1.Text = "";
				loadingLine2.Text = "A NO BRAINER:";
				loadingLine3.Text = "COMBOS GIVE YOU";
				loadingLine4.Text = "MORE POINTS!";
				loadingLine5.Text = "";
			break;
			
			case 10:
				loadingLine1.Text = "WARNING:";
				loadingLine2.Text = "ZOMBIE DOGS AND";
				loadingLine3.Text = "GARDEN GNOMES";
				loadingLine4.Text = "DON'T MIX!";
				loadingLine5.Text = "";
			break;
			
			case 11:
				loadingLine1.Text = "THESE DOGS HATE";
				loadingLine2.Text = "MACHETES...THOUGH";
				loadingLine3.Text = "ODDLY AREN'T AS";
				loadingLine4.Text = "BOTHERED BY THE";
				loadingLine5.Text = "LAWN MOWER!";
			break;
			
			case 12:
				loadingLine1.Text = "A WORD FROM";
				loadingLine2.Text = "THE WISE:";
				loadingLine3.Text = "GNOMES MINE THEIR";
				loadingLine4.Text = "OWN BUSINESS.";
				loadingLine5.Text = "";
			break;
			
			case 13:
				loadingLine1.Text = "A SLIMY SUGGESTION:";
				loadingLine2.Text = "GNOMES ARE YOUR";
				loadingLine3.Text = "HUMBLE PROXIMITY";
				loadingLine4.Text = "GUARDIANS, PLACE";
				loadingLine5.Text = "THEM CAREFULLY.";
			break;
			
			case 14:
				loadingLine1.Text = "TASTY TIP:";
				loadingLine2.Text = "KILL ENOUGH OF US";
				loadingLine3.Text = "TO RECIEVE YOUR NEXT";
				loadingLine4.Text = "PROMOTION.";
				loadingLine5.Text = "";
			break;
			
			case 15:
				loadingLine1.Text = "MEDALLIONS:";
				loadingLine2.Text = "KILL ENOUGH OF US";
				loadingLine3.Text = "AND BUILD YOUR OWN,";
				loadingLine4.Text = "PERSONAL COLLECTION!";
				loadingLine5.Text = "";
			break;
			
			case 16:
				loadingLine1.Text = "";
				loadingLine2.Text = "DON'T SHOOT THE";
				loadingLine3.Text = "NEIGHBOUR'S DOG!";
				loadingLine4.Text = "";
				loadingLine5.Text = "";
			break;
			
			case 17:
				loadingLine1.Text = "WELL, THINGS";
				loadingLine2.Text = "COULD BE WORSE...";
				loadingLine3.Text = "WE COULD ROAM";
				loadingLine4.Text = "NAKED LIKE";
				loadingLine5.Text = "WEREWOLVES!";
			break;
			
			case 18:
				loadingLine1.Text = "OH GOD,";
				loadingLine2.Text = "I THINK YOU JUST";
				loadingLine3.Text = "KILLED THE FAMOUS";
				loadingLine4.Text = "ZOMBIE HAROLD FROM";
				loadingLine5.Text = "HOT TAIL!";
			break;
			
			case 19:
				loadingLine1.Text = "UUGH...";
				loadingLine2.Text = "LOADING AGAIN!?";
				loadingLine3.Text = "YOU FAILED";
				loadingLine4.Text = "DIDN'T YOU...";
				loadingLine5.Text = "";
			break;
			
			case 20:
				loadingLine1.Text = "YOU KILL ZOMBIES";
				loadingLine2.Text = "GOOD, BUT WHAT ";
				loadingLine3.Text = "HAPPENS WHEN YOUR";
				loadingLine4.Text = "BLADE GETS BLUNT?!";
				loadingLine5.Text = "";
			break;
			
			case 21:
				loadingLine1.Text = "KNOCK-KNOCK...";
				loadingLine2.Text = "ZOMBIE AT";
				loadingLine3.Text = "YOUR DOOR!";
				loadingLine4.Text = "";
				loadingLine5.Text = "";
			break;
			
			case 22:
				loadingLine1.Text = "";
				loadingLine2.Text = "WHEN WILL";
				loadingLine3.Text = "THESE CHEESY";
				loadingLine4.Text = "COMMENTS END!?";
				loadingLine5.Text = "";
			break;
			
			case 23:
				loadingLine1.Text = "THE FLOATING RED";
				loadingLine2.Text = "LINE HAS TAKEN";
				loadingLine3.Text = "SO MANY OF";
				loadingLine4.Text = "MY FRIENDS...";
				loadingLine5.Text = "";
			break;
			
			case 24:
				loadingLine1.Text = "I WILL";
				loadingLine2.Text = "EAT YOUR BRAINS,";
				loadingLine3.Text = "AND THEN TAKE YOU";
				loadingLine4.Text = "TO VALHALLA!";
				loadingLine5.Text = "";
			break;
			
			case 25:
				loadingLine1.Text = "DO YOU EVER GET";
				loadingLine2.Text = "THE FEELING THAT";
				loadingLine3.Text = "THERE'S SOMEONE UP";
				loadingLine4.Text = "THERE...WATCHING";
				loadingLine5.Text = "EVERYTHING?";
			break;
			
			case 26:
				loadingLine1.Text = "";
				loadingLine2.Text = "BABY, I LIKE YOU";
				loadingLine3.Text = "FOR YOUR BRAINS";
				loadingLine4.Text = "NOT FOR YOUR LOOKS!";
				loadingLine5.Text = "";
			break;
			
			case 27:
				loadingLine1.Text = "";
				loadingLine2.Text = "WE'RE HERE FOR";
				loadingLine3.Text = "BRAINS SO I'M SURE";
				loadingLine4.Text = "YOU'LL BE FINE!";
				loadingLine5.Text = "";
			break;
			
			case 28:
				loadingLine1.Text = "";
				loadingLine2.Text = "";
				loadingLine3.Text = "BRAINNNNNS!!!";
				loadingLine4.Text = "";
				loadingLine5.Text = "";
			break;
			
			case 29:
				loadingLine1.Text = "";
				loadingLine2.Text = "";
				loadingLine3.Text = "NICE TO EAT YOU!";
				loadingLine4.Text = "";
				loadingLine5.Text = "";
			break;
			
			case 30:
				loadingLine1.Text = "";
				loadingLine2.Text = "NOW THAT'S WHAT";
				loadingLine3.Text = "I CALL AN ANGRY";
				loadingLine4.Text = "LITTLE DOG!";
				loadingLine5.Text = "";
			break;
			
			case 31:
				loadingLine1.Text = "";
				loadingLine2.Text = "";
				loadingLine3.Text = "WE COME IN PIECES.";
				loadingLine4.Text = "";
				loadingLine5.Text = "";
			break;
			
			case 32:
				loadingLine1.Text = "WHY DID THE";
				loadingLine2.Text = "ZOMBIE CROSS THE";
				loadingLine3.Text = "ROAD?";
				loadingLine4.Text = "I'LL GIVE YOU";
				loadingLine5.Text = "ONE GUESS.";
			break;
			
			case 33:
				loadingLine1.Text = "";
				loadingLine2.Text = "ZOMBIES WERE";
				loadingLine3.Text = "PEOPLE TOO...";
				loadingLine4.Text = "";
				loadingLine5.Text = "";
			break;
			
			case 34:
				loadingLine1.Text = "THERE ARE";
				loadingLine2.Text = "MANY TYPES";
				loadingLine3.Text = "OF HEROES...MINE";
				loadingLine4.Text = "JUST HAPPENS TO";
				loadingLine5.Text = "EAT PEOPLE...";
			break;
			
			case 35:
				loadingLine1.Text = "";
				loadingLine2.Text = "LOOK,";
				loadingLine3.Text = "A RUNNING BUFFET!";
				loadingLine4.Text = "ALL YOU CAN EAT!";
				loadingLine5.Text = "";
			break;
			
			case 36:
				loadingLine1.Text = "YOU SAY WE'RE ";
				loadingLine2.Text = "THE MONSTERS, YET ";
				loadingLine3.Text = "YOU'RE THE ONES BLOWING";
				loadingLine4.Text = "UP POOR, DEFENCELESS";
				loadingLine5.Text = "GARDEN GNOMES.";
			break;
			
			case 37:
				loadingLine1.Text = "'ZOMBIE'";
				loadingLine2.Text = "IS SUCH AN";
				loadingLine3.Text = "OFFENSIVE TERM. WE";
				loadingLine4.Text = "PREFER 'LIVING";
				loadingLine5.Text = "IMPAIRED'.";
			break;
			
			case 38:
				loadingLine1.Text = "SO I";
				loadingLine2.Text = "TAKE IT THE";
				loadingLine3.Text = "TROJAN HELLHOUND WE";
				loadingLine4.Text = "SENT DIDN'T WORK";
				loadingLine5.Text = "EITHER?";
			break;
			
			case 39:
				loadingLine1.Text = "";
				loadingLine2.Text = "MY NOSE FELL OFF...";
				loadingLine3.Text = "HOW DO I SMELL?";
				loadingLine4.Text = "";
				loadingLine5.Text = "";
			break;
			
			case 40:
				loadingLine1.Text = "";
				loadingLine2.Text = "YEAH WE LIKE ";
				loadingLine3.Text = "'THRILLER', WHY";
				loadingLine4.Text = "DO YOU ASK?";
				loadingLine5.Text = "";
			break;
			
			case 41:
				loadingLine1.Text = "";
				loadingLine2.Text = "IF ONLY I HAD A";
				loadingLine3.Text = "SECOND PAIR OF";
				loadingLine4.Text = "UNDERWEAR...";
				loadingLine5.Text = "";
			break;
			
			case 42:
				loadingLine1.Text = "UMM...";
				loadingLine2.Text = "I THINK WE ";
				loadingLine3.Text = "JUST TRAMPLED YOUR";
				loadingLine4.Text = "FLOWER BED.";
				loadingLine5.Text = "";
			break;
			
			case 43:
				loadingLine1.Text = "";
				loadingLine2.Text = "I ONCE DID A FILM";
				loadingLine3.Text = "CLIP WITH MJ.";
				loadingLine4.Text = "";
				loadingLine5.Text = "";
			break;
			
			case 44:
				loadingLine1.Text = "";
				loadingLine2.Text = "AND THEN ";
				loadingLine3.Text = "THERE WERE...";
				loadingLine4.Text = "ZOMBIES!";
				loadingLine5.Text = "";
			break;
			
			case 45:
				loadingLine1.Text = "CHIHUAHUAS:";
				loadingLine2.Text = "SO CUTE,";
				loadingLine3.Text = "SO CUDDLY,";
				loadingLine4.Text = "SO DEADLY.";
				loadingLine5.Text = "";
			break;
			
			case 46:
				loadingLine1.Text = "";
				loadingLine2.Text = "IS IT MURDER IF";
				loadingLine3.Text = "WE'RE ALREADY DEAD?";
				loadingLine4.Text = "";
				loadingLine5.Text = "";
			break;
			
			case 47:
				loadingLine1.Text = "";
				loadingLine2.Text = "WATCH OUT!";
				loadingLine3.Text = "GRANNY CAT-APAULT";
				loadingLine4.Text = "ATTACK!";
				loadingLine5.Text = "";
			break;
			
			case 48:
				loadingLine1.Text = "";
				loadingLine2.Text = "UM...";
				loadingLine3.Text = "WHAT'S THE LAWN";
				loadingLine4.Text = "MOWER DOING INSIDE?";
				loadingLine5.Text = "";
			break;
			
			case 49:
				loadingLine1.Text = "";
				loadingLine2.Text = "MY NOSE FELL OFF...";
				loadingLine3.Text = "HOW DO I SMELL?";
				loadingLine4.Text = "";
				loadingLine5.Text = "";
			break;
			
			case 50:
				loadingLine1.Text = "";
				loadingLine2.Text = "I DON'T SUPPOSE YOU'LL";
				loadingLine3.Text = "JUST LET ME IN IF";
				loadingLine4.Text = "I ASK NICELY THEN?";
				loadingLine5.Text = "";
			break;
			
			case 51:
				loadingLine1.Text = "";
				loadingLine2.Text = "IS IT MURDER IF";
				loadingLine3.Text = "WE'RE ALREADY DEAD?";
				loadingLine4.Text = "";
				loadingLine5.Text = "";
			break;
			
			case 52:
				loadingLine1.Text = "";
				loadingLine2.Text = "LOOKS LIKE YOU";
				loadingLine3.Text = "WERE LEFT FOR DEAD!";
				loadingLine4.Text = "";
				loadingLine5.Text = "";
			break;
			
			case 53:
				loadingLine1.Text = "";
				loadingLine2.Text = "LOOK, YOUR MOTHER'S";
				loadingLine3.Text = "OUT HERE AND SHE'S";
				loadingLine4.Text = "VERY DISPLEASED!";
				loadingLine5.Text = "";
			break;
			
			case 54:
				loadingLine1.Text = "AN APPLE";
				loadingLine2.Text = "A DAY CLEARLY";
				loadingLine3.Text = "DOESN'T KEEP THE";
				loadingLine4.Text = "ZOMBIES AWAY...";
				loadingLine5.Text = "";
			break;
			
			case 55:
				loadingLine1.Text = "";
				loadingLine2.Text = "DO YOU WANA GET";
				loadingLine3.Text = "JUICY WITH ME?";
				loadingLine4.Text = "";
				loadingLine5.Text = "";
			break;
			
			case 56:
				loadingLine1.Text = "WHAT DID THE";
				loadingLine2.Text = "ZOMBIE GET AN";
				loadingLine3.Text = "AWARD FOR?";
				loadingLine4.Text = "";
				loadingLine5.Text = "DEAD-ICATION!";
			break;
			
			case 57:
				loadingLine1.Text = "";
				loadingLine2.Text = "I KNOW MY SKIN IS BAD,";
				loadingLine3.Text = "BUT MY EYES ARE";
				loadingLine4.Text = "STILL PRETTY!";
				loadingLine5.Text = "";
			break;
			
			case 58:
				loadingLine1.Text = "I MAY SEEM WEIRD";
				loadingLine2.Text = "TO YOU NOW, BUT";
				loadingLine3.Text = "COME ZOMBIE WALK...";
				loadingLine4.Text = "I'LL BE MR POPULAR!";
				loadingLine5.Text = "";
			break;
			
			case 59:
				loadingLine1.Text = "";
				loadingLine2.Text = "DO YOU KNOW A GOOD";
				loadingLine3.Text = "CHIROPRACTOR?";
				loadingLine4.Text = "";
				loadingLine5.Text = "";
			break;
			
			case 60:
				loadingLine1.Text = "";
				loadingLine2.Text = "";
				loadingLine3.Text = "PUNK IS NOT DEAD!";
				loadingLine4.Text = "";
				loadingLine5.Text = "";
			break;
			
			case 61:
				loadingLine1.Text = "";
				loadingLine2.Text = "ZEBRA CROSSING?...";
				loadingLine3.Text = "MORE LIKE";
				loadingLine4.Text = "ZOMBIE CROSSING!";
				loadingLine5.Text = "";
			break;
			
			case 62:
				loadingLine1.Text = "FIRST TO HAND";
				loadingLine2.Text = "OVER THEIR BRAINS";
				loadingLine3.Text = "GETS A BIG, JUICY";
				loadingLine4.Text = "KISS FROM";
				loadingLine5.Text = "GRANDMA!";
			break;
			
			case 63:
				loadingLine1.Text = "";
				loadingLine2.Text = "OK, NOW HAND OVER";
				loadingLine3.Text = "YE BRAINS AND NOBODY";
				loadingLine4.Text = "GETS HURT...";
				loadingLine5.Text = "";
			break;
			
			case 64:
				loadingLine1.Text = "HAVE YOU";
				loadingLine2.Text = "SEEN ME GOLD";
				loadingLine3.Text = "MEDALLION? ";
				loadingLine4.Text = "IT'S ABOUT ";
				loadingLine5.Text = "YAY BIG...";
			break;
			
			case 65:
				loadingLine1.Text = "I'M NOT";
				loadingLine2.Text = "THE MONSTER";
				loadingLine3.Text = "IN YOUR CLOSET,";
				loadingLine4.Text = "I SWEAR...";
				loadingLine5.Text = "";
			break;
			
			case 66:
				loadingLine1.Text = "";
				loadingLine2.Text = "I HOPE YOU BROUGHT";
				loadingLine3.Text = "YOUR BOOM STICK!";
				loadingLine4.Text = "";
				loadingLine5.Text = "";
			break;
			
			case 67:
				loadingLine1.Text = "";
				loadingLine2.Text = "";
				loadingLine3.Text = "WHAT'S IN YOUR HEAD?";
				loadingLine4.Text = "";
				loadingLine5.Text = "";
			break;

			case 68:
				loadingLine1.Text = "";
				loadingLine2.Text = "";
				loadingLine3.Text = "LET LOOSE THE JUICE!";
				loadingLine4.Text = "";
				loadingLine5.Text = "";
			break;

			case 69:
				loadingLine1.Text = "";
				loadingLine2.Text = "MMMM...BRAINS.";
				loadingLine3.Text = "A TASTY BOOST!";
				loadingLine4.Text = "";
				loadingLine5.Text = "";
			break;

			case 70:
				loadingLine1.Text = "";
				loadingLine2.Text = "YOUR BRAINS";
				loadingLine3.Text = "OR YOUR LIFE!";
				loadingLine4.Text = "";
				loadingLine5.Text = "";
			break;

			case 71:
				loadingLine1.Text = "WATCH YOURSELF,";
				loadingLine2.Text = "WE ARE MEAN,";
				loadingLine3.Text = "GREEN, CHOMPING ";
				loadingLine4.Text = "MACHINES!";
				loadingLine5.Text = "";
			break;

			case 72:
				loadingLine1.Text = "YOU MAY HAVE";
				loadingLine2.Text = "THE GADGETS,";
				loadingLine3.Text = "BUT WE'VE GOT";
				loadingLine4.Text = "THE NUMBERS!";
				loadingLine5.Text = "";
			break;

			case 73:
				loadingLine1.Text = "";
				loadingLine2.Text = "KLAATU!";
				loadingLine3.Text = "BARADA!";
				loadingLine4.Text = "NIKTO!";
				loadingLine5.Text = "";
			break;

			case 74:
				loadingLine1.Text = "";
				loadingLine2.Text = "LET'S BRAINSTORM,";
				loadingLine3.Text = "YOU BRING THE";
				loadingLine4.Text = "BRAINS...";
				loadingLine5.Text = "";
			break;

			case 75:
				loadingLine1.Text = "";
				loadingLine2.Text = "HOLD ONTO";
				loadingLine3.Text = "YOUR BUTTS!";
				loadingLine4.Text = "";
				loadingLine5.Text = "";
			break;
			
			case 76:
				loadingLine1.Text = "";
				loadingLine2.Text = "SHOP SMART,";
				loadingLine3.Text = "SHOP S-MART!";
				loadingLine4.Text = "";
				loadingLine5.Text = "";
			break;

			case 77:
				loadingLine1.Text = "";
				loadingLine2.Text = "I KICK ASS";
				loadingLine3.Text = "FOR THE LORD!";
				loadingLine4.Text = "";
				loadingLine5.Text = "";
			break;

			case 78:
				loadingLine1.Text = "SOMEONE CALL";
				loadingLine2.Text = "THE UMBRELLA";
				loadingLine3.Text = "CORPORATION...";
				loadingLine4.Text = "COZ IT'S RAINING";
				loadingLine5.Text = "ZOMBIE JUICE!";
			break;

			case 79:
				loadingLine1.Text = "";
				loadingLine2.Text = "LUCKY YOU'VE HAD";
				loadingLine3.Text = "LOTS OF PRACTICE";
				loadingLine4.Text = "WITH FRUIT!";
				loadingLine5.Text = "";
			break;
		}
	}
	
	/// <summary>
	/// Maps the lifetime kill total from Manager to a rank title. The checks run from the highest
	/// threshold down, each with a strict greater-than, so the first match wins. Example: 6,000
	/// kills fails every test above 5,000 and gets GUARD DOG, while exactly 5,000 fails that test
	/// and gets NEIGHBOURHOOD WATCH.
	/// </summary>
	void SetRank()
	{
		int totalKills = Manager.Instance().GetTotalZombieKills();
		
		if( totalKills > 2000000 )
		{
			rankText.Text = "BARACK EMBALMER";
		}
		else if( totalKills > 1000000 )
		{
			rankText.Text = "REAPER";
		}
		else if( totalKills > 750000 )
		{
			rankText.Text = "DEADONATOR";
		}
		else if( totalKills > 500000 )
		{
			rankText.Text = "GATEKEEPER";
		}
		else if( totalKills > 400000 )
		{
			rankText.Text = "KEYMASTER";
		}
		else if( totalKills > 300000 )
		{
			rankText.Text = "FUNERAL DIRECTOR";
		}
		else if( totalKills > 200000 )
		{
			rankText.Text = "MORTUARY AND AUTOPSY SALES MANAGER";
		}
		else if( totalKills > 100000 )
		{
			rankText.Text = "APPRENTICE EMBALMER";
		}
		else if( totalKills > 80000 )
		{
			rankText.Text = "MORTUARY BEAUTICIAN";
		}
		else if( totalKills > 60000 )
		{
			rankText.Text = "UNDERTAKER";
		}
		else if( totalKills > 40000 )
		{
			rankText.Text = "ASH WILLIAMS";
		}
		else if( totalKills > 20000 )
		{
			rankText.Text = "SHAUN";
		}
		else if( totalKills > 10000 )
		{
			rankText.Text = "SECURITY GUARD";
		}
		else if( totalKills > 5000 )
		{
			rankText.Text = "GUARD DOG";
		}
		else if( totalKills > 1500 )
		{
			rankText.Text = "NEIGHBOURHOOD WATCH";
		}
		else if( totalKills > 1000 )
		{
			rankText.Text = "HOUSE SITTER";
		}
		else if( totalKills > 500 )
		{
			rankText.Text = "NOSY NEIGHBOUR";
		}
		else if( totalKills > 200 )
		{
			rankText.Text = "GREENTHUMB";
		}
		else if( totalKills > 1 )
		{
			rankText.Text = "TRAINEE";
		}
		else
		{
			// Reached by totals of 1 or less.
			rankText.Text = "NEWBIE";
		}
	}
	
	/// <summary>
	/// Tap to skip the splash. On the first splash panel it moves the timer to the switch point, so
	/// the second panel comes in on the next frame. On any other panel it sets the timer to 0, so
	/// Update brings in the main menu. Once the splash has finished, changing countDown has no
	/// effect.
	/// </summary>
	public void ScreenPressed()
	{
		if( panelManager.CurrentPanel.name == "Zendenor Splash Panel" )
		{
			countDown = zendenorSwitchTime;
		}
		else
		{
			countDown = 0.0f;
		}
	}
	
	/// <summary>
	/// Confirms the item the current panel's list has snapped to, passing its index to the same
	/// handlers the separate buttons use. An index with no case does nothing. Those handlers close
	/// the armory themselves, so the close at the end matters only when none of them ran.
	/// </summary>
	public void OKButtonPressed()
	{
		if( panelManager.CurrentPanel.name == "Game Type Select Panel" )
		{
			switch( gameSelectList.SnappedItem.Index )
			{
				case 0:
					SurvivalPressed();
					break;
				case 1:
					LastStandPressed();
					break;
				case 2:
					GnomefieldPressed();
					break;
				case 3:
					LicheMasterPressed();
					break;
			}
		}
		else if( panelManager.CurrentPanel.name == "Scene Select Panel" )
		{
			switch( sceneSelectList.SnappedItem.Index )
			{
				case 0:
					SetSceneAsUrban();
					break;
				case 1:
					SetSceneAsShopping();
					break;
				case 2:
					SetSceneAsGraveyard();
					break;
			}
		}
		else if( panelManager.CurrentPanel.name == "Level Select Panel" )
		{
			switch( levelSelectList.SnappedItem.Index )
			{
				case 0:
					OutsidePressed();
					break;
				case 1:
					InsidePressed();
					break;
			}
		}
		
		if( armoryOpen == true )
		{
			ToggleArmory();
		}
	}
	
	/// <summary>
	/// Starts the in-app purchase through IABAndroid. The connecting panel and spinner stay up
	/// until one of the result methods below dismisses the panel.
	/// </summary>
	public void PurchaseUpgradeOne()
	{
		connectingPanel.BringIn();
		doConnect = true;
		IABAndroid.purchaseProduct("upgrade1");
	}
	
	public void DeclineUpgradeOne()
	{
		purchaseUpgrade1Panel.Dismiss();	
	}
	
	/// <summary>
	/// RemoveUpgrade1LockedImages only hides overlays; the gated handlers still ask
	/// Manager.GetIsUpdateOnePurchased before allowing anything.
	/// </summary>
	public void ShowSuccessPanel()
	{
		successPurchasePanel.BringIn();
		RemoveUpgrade1LockedImages();
		purchaseUpgrade1Panel.Dismiss();
		connectingPanel.Dismiss();
	}
	
	/// <summary>
	/// Shows the error string passed in on the failure panel; FailedOKPressed clears it.
	/// </summary>
	public void ShowFailedPanel( string error )
	{
		connectingPanel.Dismiss();
		failedPurchasePanel.BringIn();
		errorText.Text = error;
	}
	
	/// <summary>
	/// A cancelled purchase closes both the connecting panel and the offer, which leaves the panel
	/// underneath.
	/// </summary>
	public void PurchaseCanceled()
	{
		connectingPanel.Dismiss();
		purchaseUpgrade1Panel.Dismiss();
	}
	
	/// <summary>
	/// Closes the failure panel and the upgrade offer and clears the error text;
	/// PurchaseFailedOKPressed closes only the failure panel.
	/// </summary>
	public void FailedOKPressed()
	{
		failedPurchasePanel.Dismiss();
		purchaseUpgrade1Panel.Dismiss();
		errorText.Text = "";
	}
	
	/// <summary>
	/// Hides the same five overlays that Start hides for an owner.
	/// </summary>
	public void RemoveUpgrade1LockedImages()
	{
		shoppingSceneLocked.Hide(true);
		graveyardLocked.Hide(true);
		gnomefieldLocked.Hide(true);
		licheMasterLocked.Hide(true);
		nanoHUDLocked.Hide(true);
		
	}
	
	/// <summary>
	/// Homewares needs no purchase. The choice is stored in Manager and in the field, then
	/// UpdateArmory refreshes the sprites and saves.
	/// </summary>
	public void SetWeaponHUDAsHomewares()
	{
		Manager.Instance().SetWeaponHUD(1);
		weaponHUD = 1;
		UpdateArmory();
	}
	
	/// <summary>
	/// The nano HUD needs the first upgrade; otherwise the purchase offer is shown and the current
	/// choice is kept.
	/// </summary>
	public void SetWeaponHUDAsNano()
	{
		if( Manager.Instance().GetIsUpdateOnePurchased() )
		{
			Manager.Instance().SetWeaponHUD(2);
			weaponHUD = 2;
			UpdateArmory();
		}
		else
		{
			purchaseUpgrade1Panel.BringIn();
		}
	}
	
	/// <summary>
	/// Flips the armory arrow and either brings in or dismisses the drawer, playing the matching
	/// sound unless it is already playing. Each call starts a new FlipArrow coroutine.
	/// </summary>
	public void ToggleArmory()
	{
		StartCoroutine( FlipArrow() );
		
		if( armoryOpen == false )
		{
			if( armoryOn.isPlaying == false )
			{
				armoryOn.Play();
			}
			armoryOpen = true;
			armory.BringIn();
		}
		else
		{
			if( armoryOff.isPlaying == false )
			{
				armoryOff.Play();
			}
			armoryOpen = false;
			armory.Dismiss();
		}
	}
	
	/// <summary>
	/// Same sprite mapping as Start, followed by Manager.Instance().Save() so the choice persists.
	/// </summary>
	void UpdateArmory()
	{
		if( weaponHUD == 1 )
		{
			homewaresOn.Hide(false);
			nanoHUDOn.Hide(true);
		}
		else if( weaponHUD == 2 )
		{
			homewaresOn.Hide(true);
			nanoHUDOn.Hide(false);
		}
		
		Manager.Instance().Save();
	}
	
	/// <summary>
	/// Turns the arrow 180 degrees about y at 40 degrees per frame, with the last step clamped: 40,
	/// 80, 120, 160, 180, so a flip takes five frames. The direction comes from the y component of
	/// localRotation, a quaternion component rather than an angle, which is 0 when the arrow is at
	/// 0 degrees.
	/// </summary>
	IEnumerator FlipArrow()
	{
		float flipSpeed = 40.0f;
		
		if( armoryArrow.transform.localRotation.y == 0 )
		{
			float rot = 0;
			
			while( rot < 180.0f )
			{
				rot += flipSpeed;
				// Clamps the overshoot, so the 160 step becomes 180 rather than 200.
				if( rot > 180.0f )
				{
					rot = 180.0f;
				}
				armoryArrow.transform.localEulerAngles = new Vector3(0,rot,0);
				
				// yield return 0 waits one frame between steps.
				yield return 0;
			}
		}	
		else
		{			
			float rot = 180.0f;
			
			while( rot > 0 )
			{
				rot -= flipSpeed;
				if( rot < 0 )
				{
					rot = 0;
				}
				armoryArrow.transform.localEulerAngles = new Vector3(0,rot,0);
				
				yield return 0;
			}
		}
	}
	
	/// <summary>
	/// Only closes the armory if it is open; no panel change happens here.
	/// </summary>
	public void BackButtonPressed()
	{
		if( armoryOpen == true )
		{
			ToggleArmory();
		}
	}
	
	public void PurchaseFailedOKPressed()
	{
		failedPurchasePanel.Dismiss();
	}
	
	public void PurchaseSuccessOKPressed()
	{
		successPurchasePanel.Dismiss();
		purchaseUpgrade1Panel.Dismiss();
	}
	
	/// <summary>
	/// Restore request through IABAndroid, using the same connecting panel and spinner as a
	/// purchase.
	/// </summary>
	public void RestorePurchasePressed()
	{
		connectingPanel.BringIn();
		doConnect = true;
		IABAndroid.restoreTransactions();
	}
	
	/// <summary>
	/// On success, the purchase success panel is reused and the lock overlays are hidden.
	/// </summary>
	public void SuccessfulRestore()
	{
		successPurchasePanel.BringIn();
		RemoveUpgrade1LockedImages();
		connectingPanel.Dismiss();
	}
	
	public void FailedRestore( string error )
	{
		connectingPanel.Dismiss();
		failedPurchasePanel.BringIn();
		errorText.Text = error;
	}
	
	/// <summary>
	/// Clears restoreText so a later result does not show old text.
	/// </summary>
	public void RestorePanelOKPressed()
	{
		restoreResultPanel.Dismiss();
		restoreText.Text = "";
	}
}
