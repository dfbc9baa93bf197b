/*
 * Turns the first touch into the player's weapon actions and runs the pooled effects and weapons
 * those actions spawn. Start picks one of two weapon sets from the HUD setting and enables the
 * matching trail. It also pre-creates pools of splatters, flashes, bullets, gnome bombs, turrets,
 * carpet bombs and souls, parked far off screen. Each unpaused Update first advances and recycles
 * pooled objects, then passes the touch phase to the current weapon. A swipe sweeps a capsule
 * along the finger's motion and sends each hit collider to ZombieHit, which kills targets and
 * draws splatters, flashes and souls. Each pool is a pair of lists: objects move from the idle
 * list to the active list when used, and back through a Deactivate method or when UpdateSplatters
 * finds them inactive.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TrailController : MonoBehaviour {
 
  /// <summary>
  /// trailObject is used when weaponHUD is 1 and nanoTrail when it is 2; Start switches off the
  /// object of the one not chosen.
  /// </summary>
  public GameObject trailObject;
  public GameObject nanoTrail;
  /// <summary>
  /// The TrailRenderer of whichever trail Start selects; its enabled flag also decides whether
  /// ZombieHit acts at all.
  /// </summary>
  private TrailRenderer trail;
  public GameObject bigBloodPrefab;
  public GameObject littleBloodPrefab;
  public GameObject splatterPrefab;
  public GameObject splatter2Prefab;
  public GameObject splatter3Prefab;
  public GameObject splatter4Prefab;
  public GameObject splatter5Prefab;
  public GameObject splatter6Prefab;
  public GameObject splatter7Prefab;
  public GameObject swipeFlash1Prefab;
  public Camera mainCamera;
  /// <summary>
  /// Splatter pool: Start fills availableSplatters with five of each of the seven prefabs. A used
  /// splatter moves to activeSplatters until UpdateSplatters finds it inactive and moves it back.
  /// </summary>
  private IList<SplatterController> activeSplatters;
  private IList<SplatterController> availableSplatters;
  /// <summary>
  /// Idle and in-use swipe flashes, recycled the same way as the splatters.
  /// </summary>
  private IList<SwipeFlash1Controller> swipeFlashOnes;
  private IList<SwipeFlash1Controller> activeFlashOnes;
  public GameObject gnomeBombPrefab;
  public GameObject bulletPrefab;
  public GameObject mowerPrefab;
  public GameObject nukePrefab;
  /// <summary>
  /// The bullet and gnome bomb lists, the mower and the nuke are created only when weaponHUD is 1.
  /// </summary>
  private IList<BulletController> bulletList;
  private IList<BulletController> activeBullets;
  private IList<GnomeBombController> gnomeList;
  private IList<GnomeBombController> activeGnomes;
  private GameObject mowerObject;
  private MowerController mower;
  private GameObject nukeObject;
  private NukeController nuke;
  public GameObject turretPrefab;
  /// <summary>
  /// The turret lists, the cannon, the laser gate and the carpet bomb lists are created only when
  /// weaponHUD is 2.
  /// </summary>
  private IList<TurretController> turretList;
  private IList<TurretController> activeTurretList;
  public GameObject beamCannonPrefab;
  private BeamCannonController cannon;
  private bool beamRunning;
  public GameObject laserGateNodePrefab;
  private LaserGateNodeController laserGate;
  private bool laserGateRunning;
  public GameObject carpetBombPrefab;
  private IList<CarpetBomb> carpetBombs;
  private IList<CarpetBomb> activeCarpetBombs;
  /// <summary>
  /// Unit direction of the latest finger move, plus the same value from the frame before; the angle
  /// test runs only when both are non-zero.
  /// </summary>
  private Vector3 swipeDirection;
  private Vector3 previousSwipeDirection;
  private Vector3 swipeDirectionWithDist;
  private Vector3 previousSwipeDirectionWithDist;
  private Vector3 previousPosition;
  private Vector3 currentPosition;
  private Vector3 startPos;
  public GameManager manager;
  private Transform myTransform;
  /// <summary>
  /// bulletTimer is the 0.1 second gap between shots while fire is held; currentBulletTime counts
  /// it down.
  /// </summary>
  private float bulletTimer;
  private float currentBulletTime;
  /// <summary>
  /// stillTimer (0.5 s) is how long the finger may move under 10 units per frame before the combo
  /// drops; swipeTime (1 s) bounds how long one combo swipe runs.
  /// </summary>
  private float currentStillTime;
  private float stillTimer;
  private float currentSwipeTime;
  private float swipeTime;
  public AudioSource slice1;
  public AudioSource slice2;
  private int xOffset;
  private int yOffset;
  /// <summary>
  /// Heading of the latest swipe segment in degrees, compared with previousAngle to catch sharp
  /// turns; firstAngleCheck skips that comparison on the first segment after a reset.
  /// </summary>
  private float angle;
  private float previousAngle;
  private bool firstAngleCheck;
  /// <summary>
  /// True while no swipe is in progress, so the Moved handler knows it has to start one.
  /// </summary>
  private bool swipeNotActive;
  public GameObject soulPrefab;
  /// <summary>
  /// The soul lists are created only under the CORE_LICH_MASTER game type.
  /// </summary>
  protected IList<SoulScript> activeSouls;
  protected IList<SoulScript> souls;
  /// <summary>
  /// Selects the weapon set: 1 gives bullets, gnome bombs, mower and nuke; 2 gives turrets, beam
  /// cannon, laser gate and carpet bombs.
  /// </summary>
  private int weaponHUD;
  private bool mowerRunning;
  private int gameType;
  public SpearScript spearOne;
  public SpearScript spearTwo;
 
	// Use this for initialization
	void Start () {
    mowerRunning = false;
    // The HUD setting from the manager is forced to 1 under CORE_GNOMEFIELD, so that game type
    // always gets the first weapon set.
    weaponHUD = Manager.Instance().GetWeaponHUD();
    if (Manager.Instance().GetGameType() == Manager.CORE_GNOMEFIELD) {
      weaponHUD = 1;
    }
    if (weaponHUD == 1) {
      trail = trailObject.GetComponent<TrailRenderer>();
      nanoTrail.gameObject.active = false;
    }
    else if (weaponHUD == 2) {
      trail = nanoTrail.GetComponent<TrailRenderer>();
      trailObject.gameObject.active = false;
    }
    myTransform = transform;
    // The trail starts hidden and is shown only while a swipe is active.
    trail.enabled = false;
    swipeNotActive = true;
    swipeDirection = new Vector3(0f, 0f, 0f);
    // Shifts the mouse position so the screen centre becomes the origin; on a 1024x768 screen a
    // mouse at (512, 384) gives (0, 0). Width and height are halved with integer division.
    startPos = Input.mousePosition;
    startPos.z = 0;
    startPos.x -= (Screen.width/2);
    startPos.y -= (Screen.height/2);
    previousPosition = currentPosition = startPos;
    bulletTimer = 0.1f;
    currentBulletTime = bulletTimer;
    stillTimer = currentStillTime = 0.5f;
    swipeTime = currentSwipeTime = 1f;
    xOffset = Screen.width/2;
    yOffset = Screen.height/2;

    // Create the splatters
    availableSplatters = new List<SplatterController>();
    GameObject splatterPrefabTemp = (GameObject)Instantiate(splatterPrefab);
    SplatterController splatter = splatterPrefabTemp.GetComponent<SplatterController>();
    availableSplatters.Add(splatter);
    for (int i = 0; i < 4; i++) {
      splatterPrefabTemp = (GameObject)Instantiate(splatterPrefab);
      splatter = splatterPrefabTemp.GetComponent<SplatterController>();
      availableSplatters.Add(splatter);
    }
    splatterPrefabTemp = (GameObject)Instantiate(splatter2Prefab);
    splatter = splatterPrefabTemp.GetComponent<SplatterController>();
    availableSplatters.Add(splatter);
    for (int i = 0; i < 4; i++) {
      splatterPrefabTemp = (GameObject)Instantiate(splatter2Prefab);
      splatter = splatterPrefabTemp.GetComponent<SplatterController>();
      availableSplatters.Add(splatter);
    }
    splatterPrefabTemp = (GameObject)Instantiate(splatter3Prefab);
    splatter = splatterPrefabTemp.GetComponent<SplatterController>();
    availableSplatters.Add(splatter);
    for (int i = 0; i < 4; i++) {
      splatterPrefabTemp = (GameObject)Instantiate(splatter3Prefab);
      splatter = splatterPrefabTemp.GetComponent<SplatterController>();
      availableSplatters.Add(splatter);
    }
    splatterPrefabTemp = (GameObject)Instantiate(splatter4Prefab);
    splatter = splatterPrefabTemp.GetComponent<SplatterController>();
    availableSplatters.Add(splatter);
    for (int i = 0; i < 4; i++) {
      splatterPrefabTemp = (GameObject)Instantiate(splatter4Prefab);
      splatter = splatterPrefabTemp.GetComponent<SplatterController>();
      availableSplatters.Add(splatter);
    }
    splatterPrefabTemp = (GameObject)Instantiate(splatter5Prefab);
    splatter = splatterPrefabTemp.GetComponent<SplatterController>();
    availableSplatters.Add(splatter);
    for (int i = 0; i < 4; i++) {
      splatterPrefabTemp = (GameObject)Instantiate(splatter5Prefab);
      splatter = splatterPrefabTemp.GetComponent<SplatterController>();
      availableSplatters.Add(splatter);
    }
    splatterPrefabTemp = (GameObject)Instantiate(splatter6Prefab);
    splatter = splatterPrefabTemp.GetComponent<SplatterController>();
    availableSplatters.Add(splatter);
    for (int i = 0; i < 4; i++) {
      splatterPrefabTemp = (GameObject)Instantiate(splatter6Prefab);
      splatter = splatterPrefabTemp.GetComponent<SplatterController>();
      availableSplatters.Add(splatter);
    }
    splatterPrefabTemp = (GameObject)Instantiate(splatter7Prefab);
    splatter = splatterPrefabTemp.GetComponent<SplatterController>();
    availableSplatters.Add(splatter);
    for (int i = 0; i < 4; i++) {
      splatterPrefabTemp = (GameObject)Instantiate(splatter7Prefab);
      splatter = splatterPrefabTemp.GetComponent<SplatterController>();
      availableSplatters.Add(splatter);
    }

    activeSplatters = new List<SplatterController>();

    // Nine flashes (one plus eight) are placed at x -1000, out of view, turned 90 degrees about z
    // by the quaternion (0, 0, 0.707, 0.707).
    swipeFlashOnes = new List<SwipeFlash1Controller>();
    GameObject swipeFlashTemp = (GameObject)Instantiate(swipeFlash1Prefab, new Vector3(-1000, 0, 0), new Quaternion(0f, 0f, 0.707f, 0.707f));
    SwipeFlash1Controller flash = swipeFlashTemp.GetComponent<SwipeFlash1Controller>();
		swipeFlashOnes.Add(flash);
    for (int i = 0; i < 8; i++) {
      swipeFlashTemp = (GameObject)Instantiate(swipeFlash1Prefab, new Vector3(-1000, 0, 0), new Quaternion(0f, 0f, 0.707f, 0.707f));
      flash = swipeFlashTemp.GetComponent<SwipeFlash1Controller>();
      swipeFlashOnes.Add(flash);
    }
    activeFlashOnes = new List<SwipeFlash1Controller>();

    // Fifteen bullets and five gnome bombs are pooled, plus one mower and one nuke, all placed far
    // off screen.
    if (weaponHUD == 1) {
      bulletList = new List<BulletController>();
      GameObject bulletTemp = (GameObject)Instantiate(bulletPrefab, new Vector3(-1000, 0, 0), Quaternion.identity);
      BulletController bullet = bulletTemp.GetComponent<BulletController>();
		  bulletList.Add(bullet);
      for (int i = 0; i < 14; i++) {
        bulletTemp = (GameObject)Instantiate(bulletPrefab, new Vector3(-1000, 0, 0), Quaternion.identity);
        bullet = bulletTemp.GetComponent<BulletController>();
        bulletList.Add(bullet);
      }
      activeBullets = new List<BulletController>();

      gnomeList = new List<GnomeBombController>();
      GameObject gnomeTemp = (GameObject)Instantiate(gnomeBombPrefab, new Vector3(-1000, 0, 0), Quaternion.identity);
      GnomeBombController gnome = gnomeTemp.GetComponent<GnomeBombController>();
      gnomeList.Add(gnome);
      for (int i = 0; i < 4; i++) {
        // The extra gnomes sit at x -2000, spaced 100 units apart in y.
        gnomeTemp = (GameObject)Instantiate(gnomeBombPrefab, new Vector3(-2000, 0 + (i * 100), 0), Quaternion.identity);
        gnome = gnomeTemp.GetComponent<GnomeBombController>();
        gnomeList.Add(gnome);
      }

      activeGnomes = new List<GnomeBombController>();
      mowerObject = (GameObject)Instantiate(mowerPrefab, new Vector3(-1000, 0, 0), Quaternion.identity);
      mower = mowerObject.GetComponent<MowerController>();
      nukeObject = (GameObject)Instantiate(nukePrefab, new Vector3(-1000, 0, 0), Quaternion.identity);
      nuke = nukeObject.GetComponent<NukeController>();
    }
    else if (weaponHUD == 2) {
      // Two turrets, one beam cannon, one laser gate node and ten carpet bombs are created, and
      // the manager is told no laser gate is running.
      turretList = new List<TurretController>();
      GameObject tempObj = (GameObject)Instantiate(turretPrefab, new Vector3(1000, 1000, 1000), Quaternion.identity);
      TurretController turret = tempObj.GetComponent<TurretController>();
		  turretList.Add(turret);
      tempObj = (GameObject)Instantiate(turretPrefab, new Vector3(1000, 1000, 1000), Quaternion.identity);
      turret = tempObj.GetComponent<TurretController>();
		  turretList.Add(turret);
      activeTurretList = new List<TurretController>();
      GameObject cannonObj = (GameObject)Instantiate(beamCannonPrefab);
      cannon = cannonObj.GetComponent<BeamCannonController>();
      beamRunning = false;
      GameObject laserNodeObj = (GameObject)Instantiate(laserGateNodePrefab);
      laserGate = laserNodeObj.GetComponent<LaserGateNodeController>();
      laserGateRunning = false;
      manager.SetIsLaserGateRunning(false);
      carpetBombs = new List<CarpetBomb>();
      GameObject bombObj = (GameObject)Instantiate(carpetBombPrefab, new Vector3(2000, 2000, 2000), Quaternion.identity);
      CarpetBomb bomb = bombObj.GetComponent<CarpetBomb>();
      carpetBombs.Add(bomb);
      for (int n = 0; n < 9; n++) {
        bombObj = (GameObject)Instantiate(carpetBombPrefab, new Vector3(2000, 2000, 2000), Quaternion.identity);
        bomb = bombObj.GetComponent<CarpetBomb>();
        carpetBombs.Add(bomb);
      }
      activeCarpetBombs = new List<CarpetBomb>();
    }

    // Twenty souls are pooled only for this game type, parked at (2000, 1000, 0), the same spot
    // DeactivateSoul returns them to.
    gameType = Manager.Instance().GetGameType();
    if (gameType == Manager.CORE_LICH_MASTER) {
      souls = new List<SoulScript>();
      GameObject soulTemp = (GameObject)Instantiate(soulPrefab, new Vector3(2000, 1000, 0), Quaternion.identity);
      SoulScript soul = soulTemp.GetComponent<SoulScript>();
        souls.Add(soul);
      for (int n = 0; n < 19; n++) {
        soulTemp = (GameObject)Instantiate(soulPrefab, new Vector3(2000, 1000, 0), Quaternion.identity);
        soul = soulTemp.GetComponent<SoulScript>();
        souls.Add(soul);
      }
      activeSouls = new List<SoulScript>();
    }
  }
  
	// Update is called once per frame
  void Update () {
    // Nothing runs while paused: no pool updates, no weapon movement and no blood drain.
    if (!manager.GetIsPaused()) {
      UpdateSplatters();
      if (weaponHUD == 1) {
        if(Input.touchCount > 0) {
          // Only the first touch is read; its screen position becomes a world point with z fixed
          // at -300.
          Vector3 touchPos = (Vector3)Input.touches[0].position;
          touchPos = mainCamera.ScreenToWorldPoint(touchPos);
          touchPos.z = -300f;
          Touch touch = Input.GetTouch(0);
          if(touch.phase == TouchPhase.Began) {
            switch (manager.GetCurrentWeapon()) {
            // A tap with weapon 1 resets both swipe positions to the touch, then starts the swipe:
            // it stops the mower, shows the trail, turns the combo on and resets angle tracking.
            case 1:
              previousPosition = currentPosition = touchPos;
              // Taps with world y at -237 or below are ignored by most weapons, so the bottom band
              // of the screen does not fire them.
              if (touchPos.y > -237f) {
                swipeNotActive = false;
                DestroyMower();
                trail.GetComponent<TrailRenderer>().enabled = true;
                manager.SetComboActive(true);
                previousAngle = 0f;
                angle = 0f;
                firstAngleCheck = true;
              }
            break;
            case 2:
              if (touchPos.y > -237f) {
                PlaceGnomeBomb(touchPos);
              }
            break;
            // A tap fires one bullet at the touch's height at once; holding fires more every
            // bulletTimer seconds.
            case 3:
              float bulletY = touchPos.y;
              if (bulletY > -237f) {
                ShootBullet(bulletY);
              }
            break;
            // The first tap starts the mower at the touch point; later taps only give it a new
            // target.
            case 4:
              if (touchPos.y > -237f) {
                if (!mowerRunning) {
                  mowerRunning = true;
                  mower.StartUp();
                  mowerObject.transform.position = touchPos;
                }
                else {
                  mower.SetNewPos(touchPos);
                }
              }
            break;
            // Each nuke costs 673 blood.
            case 5:
              if (touchPos.y > -237f) {
                nuke.Explode();
                manager.ChangeBloodLevel(-673f);
              }
            break;
            }
          }
          else if(Input.GetTouch(0).phase == TouchPhase.Moved) {
            switch (manager.GetCurrentWeapon()) {
            case 1:
              // A swipe that began in the bottom band starts here once the finger moves above y
              // -200.
              if (touchPos.y > -200f && swipeNotActive) {
                swipeNotActive = false;
                DestroyMower();
                trail.GetComponent<TrailRenderer>().enabled = true;
                manager.SetComboActive(true);
                previousAngle = 0f;
                angle = 0f;
                firstAngleCheck = true;
              }
              previousPosition = currentPosition;
              currentPosition = touchPos;
              previousSwipeDirection = swipeDirection;
              previousSwipeDirectionWithDist = swipeDirectionWithDist;
              // Movement since the last frame: going from (0, 0) to (30, 40) gives length 50 and
              // direction (0.6, 0.8).
              swipeDirectionWithDist = (currentPosition - previousPosition);
              swipeDirection = swipeDirectionWithDist.normalized;
              float magnitude = swipeDirectionWithDist.magnitude;
              // A move under 10 units counts as holding still; after 0.5 seconds of such frames
              // the combo drops and the timers and angle reset. currentStillTime is refilled only
              // when it runs out, so slow frames add up over the swipe.
              if (magnitude < 10f) {
                currentStillTime -= Time.deltaTime;
                if (currentStillTime <= 0) {
                  manager.SetComboActive(false);
                  currentStillTime = stillTimer;
                  currentSwipeTime = swipeTime;
                  previousAngle = 0f;
                  angle = 0f;
                  firstAngleCheck = true;
                }
              }
              else {
                manager.SetComboActive(true);
              }
              // Only fast moves, over 100 units in one frame, play a slice sound.
              if (magnitude > 100f) {
                PlaySliceSound();
              }
              // The combo lasts at most swipeTime of moving frames; when it runs out the combo
              // drops and the timer refills.
              if (currentSwipeTime > 0) {
                currentSwipeTime -= Time.deltaTime;
              }
              else {
                manager.SetComboActive(false);
                currentSwipeTime = swipeTime;
                previousAngle = 0f;
                angle = 0f;
                firstAngleCheck = true;
              }
              // Compares this segment's heading with the last one, wrapped into -180..180:
              // headings 170 then -175 give -345, wrapped to 15, and the combo holds. A turn over
              // 30 degrees either way drops the combo, except on the first check after a reset.
              if (swipeDirection != Vector3.zero && previousSwipeDirection != Vector3.zero) {
                previousAngle = angle;
                Vector2 axis = new Vector2(swipeDirection.x, swipeDirection.y);
                float rads = Mathf.Atan2(axis.y, axis.x);
                angle = rads*Mathf.Rad2Deg;
                float angleTemp = angle - previousAngle;
                if (angleTemp > 180) {
                  angleTemp -= 360;
                }
                else if (angleTemp < -180) {
                  angleTemp += 360;
                }
                if (firstAngleCheck) {
                  firstAngleCheck = false;
                }
                else if (angleTemp > 30 || angleTemp < -30) {
                  manager.SetComboActive(false);
                  currentSwipeTime = swipeTime;
                  previousAngle = 0f;
                  angle = 0f;
                  firstAngleCheck = true;
                }
              }
              // Sweeps a radius-3 capsule, spanning z -400 to 400 at the previous position, along
              // the swipe direction for the distance moved. Each collider the finger passed over
              // this frame is hit, whatever its depth.
              Vector3 brushStart = new Vector3(previousPosition.x, previousPosition.y, -400f);
              Vector3 brushEnd = new Vector3(previousPosition.x, previousPosition.y, 400f);
              RaycastHit[] hitsArray = Physics.CapsuleCastAll(brushStart, brushEnd, 3f, swipeDirection, magnitude);
              foreach (RaycastHit brushHit in hitsArray) {
                ZombieHit (brushHit.collider);
              }
            break;
            // Held fire: the timer counts down over Moved and Stationary frames, firing and
            // refilling every 0.1 seconds.
            case 3:
              currentBulletTime -= Time.deltaTime;
              if (currentBulletTime <= 0) {
                float bulletY = touchPos.y;
                ShootBullet(bulletY);
                currentBulletTime = bulletTimer;
              }
            break;
            case 4:
            break;
            }
          }
          else if (touch.phase == TouchPhase.Stationary) {
            switch (manager.GetCurrentWeapon()) {
            case 3:
              currentBulletTime -= Time.deltaTime;
              if (currentBulletTime <= 0) {
                float bulletY = touchPos.y;
                ShootBullet(bulletY);
                currentBulletTime = bulletTimer;
              }
            break;
            case 4:
            break;
            }
          }
          else if (touch.phase == TouchPhase.Ended) {
            switch (manager.GetCurrentWeapon()) {
            case 1:
              swipeNotActive = true;
              trail.GetComponent<TrailRenderer>().enabled = false;
              manager.SetComboActive(false);
              currentSwipeTime = swipeTime;
              previousAngle = 0f;
              angle = 0f;
              firstAngleCheck = true;
            break;
            case 3:
              currentBulletTime = bulletTimer;
            break;
            case 4:
            break;
            }
          }
          // Holding the finger still drops the combo and hides the trail for any weapon, and marks
          // the swipe as ended, so the next move starts a new one.
          if (Input.GetTouch(0).phase == TouchPhase.Stationary) {
            manager.SetComboActive(false);
            currentSwipeTime = swipeTime;
            trail.enabled = false;
            swipeNotActive = true;
          }
        }
      }
      else if (weaponHUD == 2) {
        // Same first-touch handling as above for the second weapon set; here the phase checks are
        // separate ifs, not an else-if chain.
        if(Input.touchCount > 0) {
          Vector3 touchPos = (Vector3)Input.touches[0].position;
          touchPos = mainCamera.ScreenToWorldPoint(touchPos);
          touchPos.z = -300f;
          if(Input.GetTouch(0).phase == TouchPhase.Began) {
            switch (manager.GetCurrentWeapon()) {
            case 1:
              previousPosition = currentPosition = touchPos;
              if (touchPos.y > -237f) {
                swipeNotActive = false;
                trail.GetComponent<TrailRenderer>().enabled = true;
                manager.SetComboActive(true);
                previousAngle = 0f;
                angle = 0f;
                firstAngleCheck = true;
              }
            break;
            case 2:
              // For placed weapons the depth is taken from the height, so objects lower on screen
              // get a smaller z.
              touchPos.z = touchPos.y;
              // One laser gate at a time, only inside y -237..300 and left of x 250, costing 80
              // blood.
              if (!laserGateRunning && touchPos.y > -237f && touchPos.y < 300f && touchPos.x < 250f) {
                PlaceLaserGateNode(touchPos);
                manager.ChangeBloodLevel(-80f);
              }
            break;
            case 3:
              touchPos.z = touchPos.y;
              if (touchPos.y > -237f) {
                // Each turret costs 150 blood.
                PlaceTurret(touchPos);
                manager.ChangeBloodLevel(-150f);
              }
            break;
            case 4:
              touchPos.z = touchPos.y;
              // The cannon appears on touch, follows the finger on Moved and is dismissed when the
              // finger lifts.
              if (touchPos.y > -200f) {
                cannon.SpawnCannon(touchPos);
                beamRunning = true;
              }
            break;
            case 5:
              touchPos.z = touchPos.y;
              // A carpet bomb run costs 1000 blood and plays out over several frames in
              // LayCarpetBombs.
              if (touchPos.y > -200f) {
                manager.ChangeBloodLevel(-1000f);
                StartCoroutine(LayCarpetBombs());
              }
            break;
            }
          }
          if(Input.touches[0].phase == TouchPhase.Moved) {
            switch (manager.GetCurrentWeapon()) {
            case 1:
              if (touchPos.y > -200f && swipeNotActive) {
                swipeNotActive = false;
                trail.GetComponent<TrailRenderer>().enabled = true;
                manager.SetComboActive(true);
                previousAngle = 0f;
                angle = 0f;
                firstAngleCheck = true;
              }
              previousPosition = currentPosition;
              currentPosition = touchPos;
              previousSwipeDirection = swipeDirection;
              previousSwipeDirectionWithDist = swipeDirectionWithDist;
              swipeDirectionWithDist = (currentPosition - previousPosition);
              swipeDirection = swipeDirectionWithDist.normalized;
              float magnitude = swipeDirectionWithDist.magnitude;
              if (magnitude < 10f) {
                currentStillTime -= Time.deltaTime;
                if (currentStillTime <= 0) {
                  manager.SetComboActive(false);
                  currentStillTime = stillTimer;
                  currentSwipeTime = swipeTime;
                  previousAngle = 0f;
                  angle = 0f;
                  firstAngleCheck = true;
                }
              }
              else {
                manager.SetComboActive(true);
              }
              if (magnitude > 100f) {
                PlaySliceSound();
              }
              if (currentSwipeTime > 0) {
                currentSwipeTime -= Time.deltaTime;
              }
              else {
                manager.SetComboActive(false);
                currentSwipeTime = swipeTime;
                previousAngle = 0f;
                angle = 0f;
                firstAngleCheck = true;
              }
              if (swipeDirection != Vector3.zero && previousSwipeDirection != Vector3.zero) {
                previousAngle = angle;
                Vector2 axis = new Vector2(swipeDirection.x, swipeDirection.y);
                float rads = Mathf.Atan2(axis.y, axis.x);
                angle = rads*Mathf.Rad2Deg;
                float angleTemp = angle - previousAngle;
                if (angleTemp > 180) {
                  angleTemp -= 360;
                }
                else if (angleTemp < -180) {
                  angleTemp += 360;
                }
                if (firstAngleCheck) {
                  firstAngleCheck = false;
                }
                else if (angleTemp > 30 || angleTemp < -30) {
                  manager.SetComboActive(false);
                  currentSwipeTime = swipeTime;
                  previousAngle = 0f;
                  angle = 0f;
                  firstAngleCheck = true;
                }
              }
              // Same swipe sweep as the first set, but the capsule spans z -250 to 250.
              Vector3 brushStart = new Vector3(previousPosition.x, previousPosition.y, -250f);
              Vector3 brushEnd = new Vector3(previousPosition.x, previousPosition.y, 250f);
              RaycastHit[] hitsArray = Physics.CapsuleCastAll(brushStart, brushEnd, 3f, swipeDirection, magnitude);
              foreach (RaycastHit brushHit in hitsArray) {
                ZombieHit (brushHit.collider);
              }
            break;
            case 3:
            break;
            case 4:
              if (touchPos.y > -237f) {
                cannon.SetPosition(touchPos);
              }
            break;
            }
          }
          if(Input.touches[0].phase == TouchPhase.Ended) {
            switch (manager.GetCurrentWeapon()) {
            case 1:
              swipeNotActive = true;
              trail.GetComponent<TrailRenderer>().enabled = false;
              manager.SetComboActive(false);
              currentSwipeTime = swipeTime;
              previousAngle = 0f;
              angle = 0f;
              firstAngleCheck = true;
            break;
            case 3:
            break;
            case 4:
              cannon.DismissCannon();
              beamRunning = false;
            break;
            }
          }
          if (Input.GetTouch(0).phase == TouchPhase.Stationary) {
            manager.SetComboActive(false);
            currentSwipeTime = swipeTime;
            trail.enabled = false;
            swipeNotActive = true;
          }
        }
      }

      // The object carrying the trail follows the latest swipe position.
      myTransform.transform.position = currentPosition;
      // The mower drains 75 blood per second and the beam 150, scaled by frame time; at 60 frames
      // per second the mower takes about 1.25 per frame. Each also gets its per-frame update from
      // here.
      if (weaponHUD == 1) {
        if (mowerRunning) {
          manager.ChangeBloodLevel(75f * (Time.deltaTime * -1));
          mower.PrivateUpdate();
        }
      }
      else if (weaponHUD == 2) {
        if (beamRunning) {
          manager.ChangeBloodLevel(150f * (Time.deltaTime * -1));
          cannon.PrivateUpdate();
        }
        if (laserGateRunning) {
          laserGate.PrivateUpdate();
        }
      }
    }
	}
  
  /// <summary>
  /// Handles one collider swept by the swipe, only while unpaused and while the trail is shown.
  /// Zombies, grannies and cats are killed; the other handled tags trigger spears, trolleys or
  /// doggies.
  /// </summary>
  void ZombieHit(Collider zombieCollider) {
    if (!manager.GetIsPaused() && trail.enabled) {
      // Starts true, so tags other than the three targets skip the splatter step. For targets it
      // takes the kill state read before the kill call, so splatters and flashes appear only on
      // the swipe that first kills a target.
      bool hasBeenKilled = true;
      if (zombieCollider.gameObject.tag == "Zombie" || zombieCollider.gameObject.tag == "Granny" || zombieCollider.gameObject.tag == "Cat") {
        if (zombieCollider.gameObject.tag == "Zombie") {
            ZombieController zc = zombieCollider.GetComponentInChildren<ZombieController>();
            hasBeenKilled = zc.IsKilled();
          zc.KillZombie(1, false);
        }
        else if (zombieCollider.gameObject.tag == "Granny") {
            GrannyController gc = zombieCollider.GetComponentInChildren<GrannyController>();
            hasBeenKilled = gc.IsKilled();
          gc.KillZombie(1, false);
        }
        else if (zombieCollider.gameObject.tag == "Cat") {
            CatController cc = zombieCollider.GetComponentInChildren<CatController>();
            hasBeenKilled = cc.IsKilled();
          cc.KillCat();
        }

        // Cats are killed but get no splatter or flash.
        if (!hasBeenKilled && zombieCollider.gameObject.tag != "Cat") {
          Transform splat = zombieCollider.gameObject.transform;
          // Swipe heading in degrees, used to orient both the splatter and the flash.
          Vector2 axis = new Vector2(swipeDirection.x, swipeDirection.y);
          float rads = Mathf.Atan2(axis.y, axis.x);
          float rads2 = rads*Mathf.Rad2Deg;
          if (zombieCollider.tag == "Granny") {
            InstantiateParticles(splat.position, rads2, true);
          }
          else {
            InstantiateParticles(splat.position, rads2, false);
            // Souls come only from zombie kills made with weapon 1 under CORE_LICH_MASTER.
            if (manager.GetCurrentWeapon() == 1 && manager.GetGameType() == Manager.CORE_LICH_MASTER) {
              CreateSoul(splat.position);
            }
          }

          // Flashes are drawn at z -380; only grannies get a random offset.
          if (zombieCollider.tag == "Granny") {
            CreateFlashes(new Vector3(splat.position.x, splat.position.y, -380), rads2, true);
          }
          else {
            CreateFlashes(new Vector3(splat.position.x, splat.position.y, -380), rads2, false);
          }
        }
      }
      else if (zombieCollider.tag == "SpearTrigger") {
        zombieCollider.gameObject.GetComponent<SpearTrigger>().Trigger();
      }
      else if (zombieCollider.tag == "Trolley") {
        zombieCollider.gameObject.GetComponent<TrolleyController>().Hit();
      }
      // A separate if, so doggies are checked apart from the chain above.
      if (zombieCollider.gameObject.tag == "Doggy") {
        zombieCollider.gameObject.GetComponent<DoggyController>().TransformDoggy();
      }
    }
  }
  
  /// <summary>
  /// Random offset of up to 50 units in x and y, z unchanged.
  /// </summary>
  Vector3 RandomOffset() {
    return new Vector3(Random.Range(-50f, 50f), Random.Range(-50f, 50f), 0f);
  }

  /// <summary>
  /// Places a soul 20 units above the kill point, using the first idle soul or making a new one
  /// when none are idle. Only reached under CORE_LICH_MASTER, the one case where Start creates the
  /// soul lists.
  /// </summary>
  void CreateSoul(Vector3 a_pos) {
    a_pos.y += 20f;
    if (souls.Count == 0) {
      GameObject soulTemp = (GameObject)Instantiate(soulPrefab);
      SoulScript soul = soulTemp.GetComponent<SoulScript>();
      activeSouls.Add(soul);
      soul.SetPosition(a_pos);
    }
    else {
      activeSouls.Add(souls[0]);
      souls.Remove(souls[0]);
      activeSouls[activeSouls.Count-1].SetPosition(a_pos);
    }
  }

  /// <summary>
  /// Places one splatter at the hit position, at z 250, with the given rotation in degrees. A
  /// granny's splatter moves right by 0 to 75 and down by 80 to 100 units.
  /// </summary>
  public void InstantiateParticles(Vector3 a_position, float rot, bool isGranny) {
    Vector3 splatPos = new Vector3(a_position.x, a_position.y, 250f);
    if (isGranny) {
      splatPos.x += Random.Range(0f, 75f);
      splatPos.y -= Random.Range(80f, 100f);
    }
    // With no idle splatters a new one is made from a random prefab; integer Random.Range excludes
    // the top, so i runs from 0 to 6.
    if (availableSplatters.Count == 0) {
      int i = Random.Range(0, 7);
      GameObject splatPrefab = null;
      switch (i) {
      case 0:
        // Instantiate splatter
        splatPrefab = (GameObject)Instantiate(splatterPrefab);
        break;
      case 1:
        // Instantiate splatter
        splatPrefab = (GameObject)Instantiate(splatter2Prefab);
        break;
      case 2:
        // Instantiate splatter
        splatPrefab = (GameObject)Instantiate(splatter3Prefab);
        break;
      case 3:
        // Instantiate splatter
        splatPrefab = (GameObject)Instantiate(splatter4Prefab);
        break;
      case 4:
        // Instantiate splatter
        splatPrefab = (GameObject)Instantiate(splatter5Prefab);
        break;
      case 5:
        // Instantiate splatter
        splatPrefab = (GameObject)Instantiate(splatter6Prefab);
        break;
      case 6:
        // Instantiate splatter
        splatPrefab = (GameObject)Instantiate(splatter7Prefab);
        break;
      default:
        // Instantiate splatter
        splatPrefab = (GameObject)Instantiate(splatterPrefab);
        break;
      }
      if (splatPrefab != null) {
        SplatterController splatter = splatPrefab.GetComponent<SplatterController>();
        splatter.SetPosition(splatPos);
        splatter.SetRotation(rot);
        activeSplatters.Add(splatter);
      }
    }
    else {
      // Otherwise a random idle splatter is taken, so the seven looks mix; RemoveAt by index
      // removes exactly that one.
      int r = Random.Range(0, availableSplatters.Count);
      availableSplatters[r].SetPosition(splatPos);
      availableSplatters[r].SetRotation(rot);
      activeSplatters.Add(availableSplatters[r]);
      availableSplatters.RemoveAt(r);
    }
  }

  /// <summary>
  /// Plays one of the two slice sounds at random (integer range gives 0 or 1), at a pitch between 1
  /// and 1.75.
  /// </summary>
  void PlaySliceSound() {
    int r = Random.Range(0, 2);
    float randomPitch = Random.Range(1f, 1.75f);
    switch (r) {
      case 0:
        slice1.pitch = randomPitch;
        slice1.Play();
      break;
      case 1:
        slice2.pitch = randomPitch;
        slice2.Play();
      break;
    }
  }
  
  /// <summary>
  /// mowerObject exists only in weapon set 1, so in set 2 this does nothing. Also called each time
  /// a swipe starts.
  /// </summary>
  public void DestroyMower() {
    if (mowerObject != null) {
      mowerRunning = false;
      mower.EndUse();
    }
  }

  /// <summary>
  /// Hides the beam cannon and stops its blood drain; the cannon is created only in weapon set 2.
  /// </summary>
  public void DestroyCannon() {
    cannon.DismissCannon();
    beamRunning = false;
  }

  /// <summary>
  /// Places one pooled flash at the position, or makes a new one if the pool is empty. With
  /// doRandomise it shifts up to 50 units sideways and 5 to 25 down. This overload passes a Vector3
  /// to the flash's SetRotation.
  /// </summary>
  void CreateFlashes(Vector3 position, Vector3 lookAtPos, bool doRandomise) {
    float lookAtRand = Random.Range(0f, 360f);
    float xPosRandom;
    float yPosRandom;
    if (doRandomise) {
      xPosRandom = Random.Range(-50f, 50f);
      yPosRandom = Random.Range(-5f, -25f);
    }
    else {
      xPosRandom = 0f;
      yPosRandom = 0f;
    }
    Vector3 generatedPosition = new Vector3(position.x + xPosRandom, position.y + yPosRandom, position.z);
    if (swipeFlashOnes.Count == 0) {
      GameObject flashTemp = (GameObject)Instantiate(swipeFlash1Prefab, generatedPosition, Quaternion.identity);
      SwipeFlash1Controller flash = flashTemp.GetComponent<SwipeFlash1Controller>();
      flash.SetRotation(lookAtPos);
      activeFlashOnes.Add(flash);
    }
    else {
      swipeFlashOnes[0].SetPosition(generatedPosition);
      swipeFlashOnes[0].SetRotation(lookAtPos);
      activeFlashOnes.Add(swipeFlashOnes[0]);
      // Remove with the first element takes out index 0, since the first match is removed.
      swipeFlashOnes.Remove(swipeFlashOnes[0]);
    }
  }
  
  /// <summary>
  /// Same pooling as the overload above, but the rotation is an angle in degrees and the random
  /// downward shift is 40 to 60 units. ZombieHit uses this overload.
  /// </summary>
  void CreateFlashes(Vector3 position, float rotation, bool doRandomise) {
    float lookAtRand = Random.Range(0f, 360f);
    float xPosRandom;
    float yPosRandom;
    if (doRandomise) {
      xPosRandom = Random.Range(-50f, 50f);
      yPosRandom = Random.Range(-40f, -60f);
    }
    else {
      xPosRandom = 0f;
      yPosRandom = 0f;
    }
    Vector3 generatedPosition = new Vector3(position.x + xPosRandom, position.y + yPosRandom, position.z);
    if (swipeFlashOnes.Count == 0) {
      GameObject flashTemp = (GameObject)Instantiate(swipeFlash1Prefab, generatedPosition, Quaternion.identity);
      SwipeFlash1Controller flash = flashTemp.GetComponent<SwipeFlash1Controller>();
      flash.SetRotation(rotation);
      activeFlashOnes.Add(flash);
    }
    else {
      swipeFlashOnes[0].SetPosition(generatedPosition);
      swipeFlashOnes[0].SetRotation(rotation);
      activeFlashOnes.Add(swipeFlashOnes[0]);
      swipeFlashOnes.Remove(swipeFlashOnes[0]);
    }
  }
  
  /// <summary>
  /// Returns a flash to the idle pool.
  /// </summary>
  public void DeactivateFlashOne(SwipeFlash1Controller flash) {
    swipeFlashOnes.Add(flash);
    activeFlashOnes.Remove(flash);
  }
  
  /// <summary>
  /// Takes the first idle gnome bomb, sets it up at z -250 and marks it active; a new one is made
  /// only if the pool is empty.
  /// </summary>
  void PlaceGnomeBomb(Vector3 position) {
    Vector3 gnomePosition = new Vector3(position.x, position.y, -250f);
    if (gnomeList.Count == 0) {
      GameObject gnomeTemp = (GameObject)Instantiate(gnomeBombPrefab, gnomePosition, Quaternion.identity);
      GnomeBombController gnome = gnomeTemp.GetComponent<GnomeBombController>();
      activeGnomes.Add(gnome);
    }
    else {
      gnomeList[0].SetUp(gnomePosition);
      activeGnomes.Add(gnomeList[0]);
      gnomeList.Remove(gnomeList[0]);
    }
  }

  /// <summary>
  /// A newly made turret is created far off screen, then moved into place.
  /// </summary>
  void PlaceTurret(Vector3 position) {
    if (turretList.Count == 0) {
      GameObject turretTemp = (GameObject)Instantiate(turretPrefab, new Vector3(2000f, 2000f, 2000f), Quaternion.identity);
      TurretController turret = turretTemp.GetComponent<TurretController>();
      activeTurretList.Add(turret);
      turret.SetPosition(position);
    }
    else {
      turretList[0].SetPosition(position);
      activeTurretList.Add(turretList[0]);
      turretList.RemoveAt(0);
    }
  }

  /// <summary>
  /// Shows the single laser gate node at the position and tells the manager it is running. This
  /// blocks further placements until DeactivateLaserGate.
  /// </summary>
  void PlaceLaserGateNode(Vector3 position) {
    laserGate.SetPosition(position);
    laserGateRunning = true;
    manager.SetIsLaserGateRunning(true);
  }

  /// <summary>
  /// Drops nine bombs at fixed spots in waves of one, two, three and three, with 0.1 or 0.2 second
  /// waits. The order inside each later wave is random. Each wave takes bombs from the front of the
  /// idle pool, so enough idle bombs must be there; one run uses nine of the ten pooled.
  /// </summary>
  IEnumerator LayCarpetBombs () {
    Vector3 position1 = new Vector3(137, 196, -450);
    Vector3 position2 = new Vector3(248, 83, -450);
    Vector3 position3 = new Vector3(172, -76, -450);
    Vector3 position4 = new Vector3(74, 161, -450);
    Vector3 position5 = new Vector3(-1.2f, 107, -450);
    Vector3 position6 = new Vector3(-97, -40, -450);
    Vector3 position7 = new Vector3(-149, -90, -450);
    Vector3 position8 = new Vector3(-205, 224, -450);
    Vector3 position9 = new Vector3(-353, 27, -450);
    carpetBombs[0].SetPosition(position1);
    activeCarpetBombs.Add(carpetBombs[0]);
    carpetBombs.RemoveAt(0);
    yield return new WaitForSeconds(0.2f);
    // Integer Random.Range(0, 2) gives 0 or 1, and Random.Range(0, 3) gives 0 to 2; the value is
    // stored in a float but compared with whole numbers.
    float randomBomb = Random.Range(0, 2);
    if (randomBomb == 0) {
      carpetBombs[0].SetPosition(position2);
      yield return new WaitForSeconds(0.2f);
      carpetBombs[1].SetPosition(position3);
      // A wave's bombs are marked active only after its last one is placed, so until then they
      // stay at the front of the idle pool.
      activeCarpetBombs.Add(carpetBombs[0]);
      activeCarpetBombs.Add(carpetBombs[1]);
      carpetBombs.RemoveAt(0);
      carpetBombs.RemoveAt(0);
    }
    else {
      carpetBombs[0].SetPosition(position3);
      yield return new WaitForSeconds(0.2f);
      carpetBombs[1].SetPosition(position2);
      activeCarpetBombs.Add(carpetBombs[0]);
      activeCarpetBombs.Add(carpetBombs[1]);
      carpetBombs.RemoveAt(0);
      carpetBombs.RemoveAt(0);
    }
    yield return new WaitForSeconds(0.1f);
    randomBomb = Random.Range(0, 3);
    if (randomBomb == 0) {
      carpetBombs[0].SetPosition(position4);
      yield return new WaitForSeconds(0.2f);
      carpetBombs[1].SetPosition(position5);
      yield return new WaitForSeconds(0.1f);
      carpetBombs[2].SetPosition(position6);
      activeCarpetBombs.Add(carpetBombs[0]);
      activeCarpetBombs.Add(carpetBombs[1]);
      activeCarpetBombs.Add(carpetBombs[2]);
      carpetBombs.RemoveAt(0);
      carpetBombs.RemoveAt(0);
      carpetBombs.RemoveAt(0);
    }
    else if (randomBomb == 1) {
      carpetBombs[0].SetPosition(position5);
      yield return new WaitForSeconds(0.2f);
      carpetBombs[1].SetPosition(position6);
      yield return new WaitForSeconds(0.1f);
      carpetBombs[2].SetPosition(position4);
      activeCarpetBombs.Add(carpetBombs[0]);
      activeCarpetBombs.Add(carpetBombs[1]);
      activeCarpetBombs.Add(carpetBombs[2]);
      carpetBombs.RemoveAt(0);
      carpetBombs.RemoveAt(0);
      carpetBombs.RemoveAt(0);
    }
    else {
      carpetBombs[0].SetPosition(position6);
      yield return new WaitForSeconds(0.2f);
      carpetBombs[1].SetPosition(position5);
      yield return new WaitForSeconds(0.1f);
      carpetBombs[2].SetPosition(position4);
      activeCarpetBombs.Add(carpetBombs[0]);
      activeCarpetBombs.Add(carpetBombs[1]);
      activeCarpetBombs.Add(carpetBombs[2]);
      carpetBombs.RemoveAt(0);
      carpetBombs.RemoveAt(0);
      carpetBombs.RemoveAt(0);
    }
    yield return new WaitForSeconds(0.1f);
    randomBomb = Random.Range(0, 3);
    if (randomBomb == 0) {
      carpetBombs[0].SetPosition(position7);
      yield return new WaitForSeconds(0.2f);
      carpetBombs[1].SetPosition(position8);
      yield return new WaitForSeconds(0.1f);
      carpetBombs[2].SetPosition(position9);
      activeCarpetBombs.Add(carpetBombs[0]);
      activeCarpetBombs.Add(carpetBombs[1]);
      activeCarpetBombs.Add(carpetBombs[2]);
      carpetBombs.RemoveAt(0);
      carpetBombs.RemoveAt(0);
      carpetBombs.RemoveAt(0);
    }
    else if (randomBomb == 1) {
      carpetBombs[0].SetPosition(position8);
      yield return new WaitForSeconds(0.2f);
      carpetBombs[1].SetPosition(position7);
      yield return new WaitForSeconds(0.1f);
      carpetBombs[2].SetPosition(position9);
      activeCarpetBombs.Add(carpetBombs[0]);
      activeCarpetBombs.Add(carpetBombs[1]);
      activeCarpetBombs.Add(carpetBombs[2]);
      carpetBombs.RemoveAt(0);
      carpetBombs.RemoveAt(0);
      carpetBombs.RemoveAt(0);
    }
    else {
      carpetBombs[0].SetPosition(position9);
      yield return new WaitForSeconds(0.2f);
      carpetBombs[1].SetPosition(position8);
      yield return new WaitForSeconds(0.1f);
      carpetBombs[2].SetPosition(position7);
      activeCarpetBombs.Add(carpetBombs[0]);
      activeCarpetBombs.Add(carpetBombs[1]);
      activeCarpetBombs.Add(carpetBombs[2]);
      carpetBombs.RemoveAt(0);
      carpetBombs.RemoveAt(0);
      carpetBombs.RemoveAt(0);
    }
  }
  
  /// <summary>
  /// Returns a carpet bomb to the idle pool.
  /// </summary>
  public void DeactivateCarpetBomb(CarpetBomb bomb) {
    carpetBombs.Add(bomb);
    activeCarpetBombs.Remove(bomb);
  }

  /// <summary>
  /// Returns one turret to the idle pool.
  /// </summary>
  public void DeactivateTurret(TurretController turret) {
    turretList.Add(turret);
    activeTurretList.Remove(turret);
  }

  /// <summary>
  /// Resets every active turret and returns it to the idle pool; null entries are moved back
  /// without a reset.
  /// </summary>
  public void DeactivateAllTurrets() {
    while (activeTurretList.Count > 0) {
      if (activeTurretList[0] != null) {
        activeTurretList[0].Reset();
      }
      turretList.Add(activeTurretList[0]);
      activeTurretList.RemoveAt(0);
    }
  }

  /// <summary>
  /// Parks the laser gate node far off screen and clears the running flag here and in the manager,
  /// so a new gate can be placed.
  /// </summary>
  public void DeactivateLaserGate() {
    laserGate.transform.position = new Vector3(-3000, -3000, 0);
    laserGateRunning = false;
    manager.SetIsLaserGateRunning(false);
  }

  /// <summary>
  /// Passes the request on to the gate node; the flags are cleared only in DeactivateLaserGate.
  /// </summary>
  public void TurnOffLaserGate() {
    laserGate.DeactivateGate();
  }
  
  /// <summary>
  /// Returns a gnome bomb to the idle pool.
  /// </summary>
  public void DeactivateGnome(GnomeBombController gnome) {
    gnomeList.Add(gnome);
    activeGnomes.Remove(gnome);
  }
  
  /// <summary>
  /// Only weapon set 1 has gnome lists.
  /// </summary>
  public void DeactivateAllGnomes() {
    if (weaponHUD == 1) {
      while (activeGnomes.Count > 0) {
        if (activeGnomes[0] != null) {
          activeGnomes[0].Reset();
        }
        gnomeList.Add(activeGnomes[0]);
        activeGnomes.RemoveAt(0);
      }
    }
  }
  
  /// <summary>
  /// Each shot costs 10 blood; bullets spawn at x 520 at the touch's height. Holding for one second
  /// fires about ten shots after the first, costing about 100 more.
  /// </summary>
  void ShootBullet(float yPosition) {
		manager.ChangeBloodLevel(-10f);
    Vector3 bulletPosition = new Vector3(520f, yPosition, 0);
    if (bulletList.Count == 0) {
      GameObject bulletTemp = (GameObject)Instantiate(bulletPrefab, bulletPosition, Quaternion.identity);
      BulletController bullet = bulletTemp.GetComponent<BulletController>();
      activeBullets.Add(bullet);
    }
    else {
      bulletList[0].SetUp(bulletPosition, false);
      activeBullets.Add(bulletList[0]);
      bulletList.Remove(bulletList[0]);
    }  
  }
  
  /// <summary>
  /// Returns a bullet to the idle pool.
  /// </summary>
  public void DeactivateBullet(BulletController bullet) {
    bulletList.Add(bullet);
    activeBullets.Remove(bullet);
  }
  
  /// <summary>
  /// These loops never advance an index, so each finishes only when the call takes the entry at
  /// index 0 out of its list; DeactivateSoul does this directly for souls.
  /// </summary>
  public void DeactivateAllSplatters() {
    while (activeFlashOnes.Count != 0) {
      if (activeFlashOnes[0] != null) {
        activeFlashOnes[0].DestroyFlash();
      }
    }
    while (activeSplatters.Count != 0) {
      if (activeSplatters[0] != null) {
        activeSplatters[0].DestroySplatter();
      }
    }
    while (activeSouls != null && activeSouls.Count != 0) {
      if (activeSouls[0] != null) {
        DeactivateSoul(activeSouls[0]);
      }
    }
  }
  
  /// <summary>
  /// Shows the trail, which also lets ZombieHit act.
  /// </summary>
  public void EnableTrail() {
    trail.GetComponent<TrailRenderer>().enabled = true;
  }
  
  /// <summary>
  /// Runs each frame before input is read. Updates each active pooled object and moves inactive
  /// splatters, flashes, gnomes and bullets back to their idle lists. The index advances only when
  /// an entry stays, since RemoveAt shifts the rest down: for [A active, B inactive, C], A updates,
  /// B moves out, then C at index 1 updates.
  /// </summary>
  public void UpdateSplatters() {
    for (int i = 0; i < activeSplatters.Count; ) {
      if (activeSplatters[i].gameObject.active) {
        activeSplatters[i].PrivateUpdate();
        i++;
      }
      else {
        availableSplatters.Add(activeSplatters[i]);
        activeSplatters.RemoveAt(i);
      }
    }
    for (int i = 0; i < activeFlashOnes.Count; ) {
      if (activeFlashOnes[i].gameObject.active) {
        activeFlashOnes[i].PrivateUpdate();
        i++;
      }
      else {
        swipeFlashOnes.Add(activeFlashOnes[i]);
        activeFlashOnes.RemoveAt(i);
      }
    }
    if (weaponHUD == 1) {
      for (int i = 0; i < activeGnomes.Count; ) {
        if (activeGnomes[i].gameObject.active) {
          activeGnomes[i].PrivateUpdate();
          i++;
        }
        else {
          gnomeList.Add(activeGnomes[i]);
          activeGnomes.RemoveAt(i);
        }
      }
      for (int i = 0; i < activeBullets.Count; ) {
        if (activeBullets[i].gameObject.active) {
          activeBullets[i].PrivateUpdate();
          i++;
        }
        else {
          bulletList.Add(activeBullets[i]);
          activeBullets.RemoveAt(i);
        }
      }
      // The nuke is updated only while its object is active.
      if (nukeObject.active) {
        nuke.PrivateUpdate();
      }
    }
    else if (weaponHUD == 2) {
      // Turrets and souls are updated without an activity check; they go back only through
      // DeactivateTurret, DeactivateAllTurrets and DeactivateSoul.
      for (int i = 0; i < activeTurretList.Count; i++) {
        activeTurretList[i].PrivateUpdate();
      }
    }
    if (gameType == Manager.CORE_LICH_MASTER) {
      for (int i = 0; i < activeSouls.Count; i++) {
        activeSouls[i].PrivateUpdate();
      }
    }
  }
  
  /// <summary>
  /// Returns a soul to the idle pool and parks it at the same spot Start used.
  /// </summary>
  public void DeactivateSoul(SoulScript soul) {
    souls.Add(soul);
    activeSouls.Remove(soul);
    soul.transform.position = new Vector3(2000f, 1000f, 0);
  }
  
  /// <summary>
  /// Waits half a second and does nothing else.
  /// </summary>
  IEnumerator WaitForCannonToSpawn() {
    yield return new WaitForSeconds(0.5f);
  }

  /// <summary>
  /// After half a second clears the beam flag, which stops the cannon's updates and blood drain in
  /// Update.
  /// </summary>
  IEnumerator DespawnCannon() {
    yield return new WaitForSeconds(0.5f);
    beamRunning = false;
  }
}
