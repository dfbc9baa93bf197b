/*
 * Runs one level session of the zombie game. Start links the scene's defence objects and sets the
 * timers. Update then drives each frame through the tutorial slide-outs, the scenery pools, the
 * life and blood rules for each game mode, zombie spawning and the HUD refresh. The default mode
 * spawns through GenerateSurvivalZombies and every other mode through GenerateLastStandZombies;
 * both call the group helpers and share gameTime, zombieCountdown and the pack and doggy latches.
 * When life or the advanced-mode clock runs out, Update sets endGame and then calls EndGame every
 * frame, until EndGame either moves an outside survival run to the matching inside level or pans
 * to the end screen.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Most of the state used here (timers, pools, buttons, flags) is inherited from GameManager; this
/// class only reads and writes it.
/// </summary>
public class OutsideLevel1Manager : GameManager {

	/// <summary>
	/// Each public GameObject is paired with the controller field after it. Start fetches every one
	/// of the six controllers without a null check, so all six objects must be assigned. Start and
	/// EndGame then choose one controller as defenceScript according to the level.
	/// </summary>
	public GameObject fenceObject = null;
	FenceController fence = null;
	public GameObject bedObject = null;
	BedController bed = null;
	public GameObject graveyardGate = null;
	GraveyardGateController gate = null;
	public GameObject sarcophagusObject = null;
	SarcophagusController sarcophagus = null;
	public GameObject shopFront = null;
	ShopFrontController shop = null;
	public GameObject counterObj = null;
	CounterController counter = null;
	float packTime = 0;
	float currentPackTime = 0;
	/// <summary>
	/// maxPackSize is drawn in 4..8 when a howl starts. currentPackSize counts the fast zombies
	/// made so far, one per frame, until it equals maxPackSize.
	/// </summary>
	int maxPackSize = 0;
	int currentPackSize = 0;
	/// <summary>
	/// generatingPack stays true across frames until the pack is full. howlPlayed makes the howl
	/// and the new pack size happen once per pack window, even though several frames fall inside
	/// that window.
	/// </summary>
	bool generatingPack = false;
	bool howlPlayed = false;
	float doggyTimer = 0;
	float currentDoggyTime = 0;
	/// <summary>
	/// Seconds between random zombie sounds. Update counts currentPlaySoundTime down through
	/// unpaused frames and reloads it from this value after each sound.
	/// </summary>
	float playSoundTimer = 0;
	float currentPlaySoundTime = 0;

	// Use this for initialization
	void Start() {
		// Runs before anything below reads gameType, mapType, level or the HUD buttons.
		this.Setup();
		this.timeTextSizeChanged = false;
		this.lifeTextSizeChanged = false;
		// Both button sets start locked. Gnomefield uses its own four gnome buttons and every
		// other mode uses the gnome/gun/mower/nuke set. UpdateHUD enables a button once the blood
		// bar passes that slot's activation point.
		if (this.gameType != Manager.CORE_GNOMEFIELD) {
			this.gnomeButton.controlIsEnabled = false;
			this.gunButton.controlIsEnabled = false;
			this.mowerButton.controlIsEnabled = false;
			this.nukeButton.controlIsEnabled = false;
		} else if (this.gameType == Manager.CORE_GNOMEFIELD) {
			this.gnomeButtonTwo.controlIsEnabled = false;
			this.gnomeButtonThree.controlIsEnabled = false;
			this.gnomeButtonFour.controlIsEnabled = false;
			this.gnomeButtonFive.controlIsEnabled = false;
		}
		this.fence = (FenceController)this.fenceObject.GetComponent(typeof(FenceController));
		this.bed = (BedController)this.bedObject.GetComponent(typeof(BedController));
		this.gate = (GraveyardGateController)this.graveyardGate.GetComponent(typeof(GraveyardGateController));
		this.sarcophagus = (SarcophagusController)this.sarcophagusObject.GetComponent(typeof(SarcophagusController));
		this.shop = (ShopFrontController)this.shopFront.GetComponent(typeof(ShopFrontController));
		this.counter = (CounterController)this.counterObj.GetComponent(typeof(CounterController));
		// Outside (straight line) maps pair with levels 1, 3 and 5, and inside maps with 2, 4 and
		// 6. Any other level leaves defenceScript unchanged. EndGame later moves level 1→2, 3→4
		// and 5→6 using this same pairing.
		if (this.mapType == MAP_TYPE.MAP_STRAIGHT_LINE) {
			if (this.level == 1) {
				this.defenceScript = this.fence;
			} else if (this.level == 3) {
				this.defenceScript = this.shop;
			} else if (this.level == 5) {
				this.defenceScript = this.gate;
			}
		} else {
			if (this.level == 2) {
				this.defenceScript = this.bed;
			} else if (this.level == 4) {
				this.defenceScript = this.counter;
			} else if (this.level == 6) {
				this.defenceScript = this.sarcophagus;
			}
		}
		this.packTime = 5;
		this.currentPackTime = this.packTime;
		this.currentPackSize = 0;
		this.generatingPack = false;
		// Gnomefield starts on weapon 0 and every other mode on weapon 1. UpdateHUD also forces
		// weapon 0 in gnomefield whenever no special weapon is active.
		if (this.gameType != Manager.CORE_GNOMEFIELD) {
			this.currentWeapon = 1;
		} else {
			this.currentWeapon = 0;
		}
		// A random zombie sound plays every 2.5 s of unpaused play.
		this.playSoundTimer = 2.5f;
		this.currentPlaySoundTime = this.playSoundTimer;
		if (this.gameType == Manager.CORE_ADVANCED) {
			this.doggyTimer = 8;
			this.currentDoggyTime = this.doggyTimer;
		}
		// The countdown instance is made once and kept. EndGame restarts it when an outside
		// survival run moves inside.
		GameObject countdownInstance = (GameObject)UnityEngine.Object.Instantiate(this.countdownPrefab);
		this.countdown = (CountdownController)countdownInstance.GetComponent(typeof(CountdownController));
		// Starting at 0 lets GenerateSurvivalZombies begin its first group, because early on it
		// only generates while groupSize is 0.
		this.groupSize = 0;
	}
	
	// Update is called once per frame
	void Update() {
		// Once the end screen is up, each frame goes only to the end screen manager plus the
		// zombie and splatter updates at the bottom.
		if (this.endScreenActive) {
			this.endScreenManager.PrivateUpdate();
		} else {
			this.scoreText.Text = Convert.ToString(this.currentScore);
			this.lifeText.Text = Convert.ToString(this.currentLife);
			// The clamp runs before this frame's blood changes further down. A value raised later
			// in the frame is therefore capped on the next frame.
			if (this.currentBloodLevel >= this.maxBloodLevel) {
				this.currentBloodLevel = this.maxBloodLevel;
			}
			// EndGame runs every frame while endGame stays set. EndGame itself clears the flag,
			// either when it moves the run inside or when it reaches the end screen.
			if (this.endGame) {
				this.EndGame();
			}
	
			//survival slide screen off
			if (this.slideFallbackScreenOff) {
				if (this.survivalFadeIn.transform.localPosition.y > this.fallbackOffscreenPos.y) {
					this.survivalFadeIn.transform.Translate((this.fallbackOffscreenPos - this.fallbackScreenPos).normalized * 5000f * Time.deltaTime);
					if (this.survivalFadeIn.transform.localPosition.y < this.fallbackOffscreenPos.y) {
						this.survivalFadeIn.transform.localPosition = this.fallbackOffscreenPos;
						this.slideFallbackScreenOff = false;
					}
				}
			}
	
			// While paused, for example behind the countdown after moving inside, only the first
			// tutorial image bounces and none of the game rules below run.
			if (!this.isPaused) {
				// The two tutorial images and the darkener slide right toward their off-screen
				// spots, each snapped once its x reaches the target. isHidingTutorials latches
				// only when all three are there, so the slide runs once per reset.
				if (!this.isHidingTutorials) {
					this.tutorialImage1.transform.Translate((this.tutorial1OffscreenPos - this.tutorialImage1.transform.localPosition).normalized * 6000f * Time.deltaTime);
					this.tutorialImage2.transform.Translate((this.tutorial2OffscreenPos - this.tutorialImage2.transform.localPosition).normalized * 6000f * Time.deltaTime);
					this.screenDarkener.transform.Translate((this.screenDarkenerOffscreenPos - this.screenDarkener.transform.localPosition).normalized * 8000f * Time.deltaTime);
					if (this.tutorialImage1.transform.localPosition.x >= this.tutorial1OffscreenPos.x) {
						this.tutorialImage1.transform.localPosition = this.tutorial1OffscreenPos;
					}
					if (this.tutorialImage2.transform.localPosition.x >= this.tutorial2OffscreenPos.x) {
						this.tutorialImage2.transform.localPosition = this.tutorial2OffscreenPos;
					}
					if (this.screenDarkener.transform.localPosition.x >= this.screenDarkenerOffscreenPos.x) {
						this.screenDarkener.transform.localPosition = this.screenDarkenerOffscreenPos;
					}
					if (this.tutorialImage1.transform.localPosition.x >= this.tutorial1OffscreenPos.x) {
						if (this.tutorialImage2.transform.localPosition.x >= this.tutorial2OffscreenPos.x) {
							if (this.screenDarkener.transform.localPosition.x >= this.screenDarkenerOffscreenPos.x) {
								this.isHidingTutorials = true;
							}
						}
					}
				}
				// Scenery exists only on outside maps. When the timer runs out a new foreground
				// object is made, and the timer restarts a little short of foregroundTime: 0 to 1
				// s short on level 3, 0.5 to 1.8 s short elsewhere. With a foregroundTime of 4,
				// level 1 waits 2.2 to 3.5 s.
				if (this.mapType == MAP_TYPE.MAP_STRAIGHT_LINE) {
					if (this.currentForegroundTime <= 0) {
						this.GenerateForegroundObject();
						if (this.level == 3) {
							this.currentForegroundTime = this.foregroundTime + UnityEngine.Random.Range(-1.0f, 0);
						} else {
							this.currentForegroundTime = this.foregroundTime + UnityEngine.Random.Range(-1.8f, -0.5f);
						}
					} else {
						this.currentForegroundTime -= Time.deltaTime;
					}
					// Pool sweep used for every scenery list: an active item gets its update and i
					// moves on. An inactive item goes to the available list and is removed without
					// advancing i, because RemoveAt shifts the next item into slot i. For [A,
					// B(off), C], B is moved and C is then checked at index 1.
					int i = 0;
					//foreground stuff
					if (this.level == 1) {
						while (i < this.activeForegroundObjects.Count) {
							if (this.activeForegroundObjects[i].gameObject.active) {
								this.activeForegroundObjects[i].PrivateUpdate();
								i++;
							} else {
								this.availableForegroundObjects.Add(this.activeForegroundObjects[i]);
								this.activeForegroundObjects.RemoveAt(i);
							}
						}
					} else if (this.level == 3) {
						//mall level 1
						while (i < this.activeLitter1.Count) {
							if (this.activeLitter1[i].gameObject.active) {
								this.activeLitter1[i].PrivateUpdate();
								i++;
							} else {
								this.availableLitter1.Add(this.activeLitter1[i]);
								this.activeLitter1.RemoveAt(i);
							}
						}
						// i is reset before each list so every sweep starts from index 0.
						i = 0;
						while (i < this.activeLitter2.Count) {
							if (this.activeLitter2[i].gameObject.active) {
								this.activeLitter2[i].PrivateUpdate();
								i++;
							} else {
								this.availableLitter2.Add(this.activeLitter2[i]);
								this.activeLitter2.RemoveAt(i);
							}
						}
						i = 0;
						while (i < this.activeLitter3.Count) {
							if (this.activeLitter3[i].gameObject.active) {
								this.activeLitter3[i].PrivateUpdate();
								i++;
							} else {
								this.availableLitter3.Add(this.activeLitter3[i]);
								this.activeLitter3.RemoveAt(i);
							}
						}
						i = 0;
						// Trolleys respawn only outside gnomefield, once
						// doCountdownToTrolleyRespawn is set and its timer reaches zero.
						if (this.gameType != Manager.CORE_GNOMEFIELD && this.doCountdownToTrolleyRespawn) {
							this.currentTrolleyRespawnTime -= Time.deltaTime;
							if (this.currentTrolleyRespawnTime <= 0) {
								this.PositionTrolleys();
							}
						}
					} else if (this.level == 5) {
						while (i < this.activeFog.Count) {
							if (this.activeFog[i].gameObject.active) {
								this.activeFog[i].PrivateUpdate();
								i++;
							} else {
								this.availableFog.Add(this.activeFog[i]);
								this.activeFog.RemoveAt(i);
							}
						}
					}
					// Level 1 has a second foreground list, swept in the same way.
					i = 0;
					if (this.level == 1) {
						while (i < this.activeForegroundObjects2.Count) {
							if (this.activeForegroundObjects2[i].gameObject.active) {
								this.activeForegroundObjects2[i].PrivateUpdate();
								i++;
							} else {
								this.availableForegroundObjects2.Add(this.activeForegroundObjects2[i]);
								this.activeForegroundObjects2.RemoveAt(i);
							}
						}
					}
				}
				this.currentPlaySoundTime -= Time.deltaTime;
				if (this.currentPlaySoundTime <= 0) {
					this.PlayRandomZombieSound();
					this.currentPlaySoundTime = this.playSoundTimer;
				}
				// Default and gnomefield regenerate life and turn the text red at 25 or less.
				// Every other mode skips regeneration and only recolours at 10 or less.
				if (this.gameType == Manager.CORE_DEFAULT || this.gameType == Manager.CORE_GNOMEFIELD) {
					//regen here for survival
					if (this.currentLife <= 25) {
						this.lifeTimer -= Time.deltaTime;
						if (this.lifeTimer <= 0) {
							// One point comes back per second of unpaused play; a life of 20
							// climbs to 26 in about six seconds, which turns the text white again.
							this.lifeTimer = 1;
							this.currentLife += 1;
						}
						// lifeTextSizeChanged mirrors whether the text is currently red, so
						// MakeLifeRed and MakeLifeWhite run only on a change.
						if (!this.lifeTextSizeChanged) {
							this.MakeLifeRed();
						}
					}
					if (this.lifeTextSizeChanged && this.currentLife > 25) {
						this.MakeLifeWhite();
					}
				} else {
					if (!this.lifeTextSizeChanged && this.currentLife <= 10) {
						this.MakeLifeRed();
					}
					if (this.lifeTextSizeChanged && this.currentLife > 10) {
						this.MakeLifeWhite();
					}
				}
				// Advanced mode is a countdown clock. The display truncates the remaining seconds,
				// so 9.7 shows 9. At 10 s or less the clock turns red, grows and moves, and this
				// happens once because of timeTextSizeChanged.
				if (this.gameType == Manager.CORE_ADVANCED) {
					this.currentTime -= Time.deltaTime;
					this.timeText.Text = ((int) this.currentTime).ToString();
					if (!this.timeTextSizeChanged) {
						if (this.currentTime <= 10) {
							this.timeTextSizeChanged = true;
							this.timeText.SetCharacterSize(80);
							this.timeText.SetColor(this.red);
							this.timeText.transform.position = this.timeTextRedPosition;
						}
					}
					// At zero the run ends as a time-up. Finishing with life at exactly 99 grants
					// an extra unlock, and the map type chooses which of the two 90-second unlocks
					// is given.
					if (this.currentTime <= 0) {
						if (this.currentLife == 99) {
							Manager.Instance().UnlockFreakoutWithoutDamage();
						}
						if (this.mapType == MAP_TYPE.MAP_STRAIGHT_LINE) {
							//outside
							Manager.Instance().Unlock90SecondsOutside();
						} else if (this.mapType == MAP_TYPE.MAP_CENTRE) {
							Manager.Instance().Unlock90SecondsInside();
						}
						this.timeUp = true;
						// endGame guards the save, the pause and the fade setup, so they run only
						// on the first frame the condition holds.
						if (!this.endGame) {
							this.SaveGame();
							this.endGame = true;
							this.PauseGame();
							this.fadeInScreen.Hide(false);
							this.fadeInScreen.SetColor(new Color(129f, 129f, 129f, 0));
						}
					}
				} else if (this.gameType == Manager.CORE_DEFAULT) {
					// Survival adds every unpaused frame toward 180 s. The flag it sets is read
					// when stats are stored on reaching the end screen.
					this.survivalWithoutSpecialTimer += Time.deltaTime;
					if (this.survivalWithoutSpecialTimer >= 180) {
						this.threeMinutesWithoutSpecial = true;
					}
				}
				// Lich master drains 3 life per second.
				if (this.gameType == Manager.CORE_LICH_MASTER) {
					this.lifeCountdownTimer -= Time.deltaTime;
					if (this.lifeCountdownTimer <= 0) {
						this.currentLife -= 3;
						this.lifeCountdownTimer = 1;
					}
				}
				// Gnomefield refills blood by 11 every 0.2 s, which is 55 per second. It adds 100
				// more each time gnome kills exceed the next block boundary: with a block size of
				// 20, the bonus comes at 21, 41 and 61 kills, and at most one block is credited
				// per frame.
				if (this.gameType == Manager.CORE_GNOMEFIELD) {
					this.bloodCountdownTimer -= Time.deltaTime;
					if (this.bloodCountdownTimer <= 0) {
						this.ChangeBloodLevel(11);
						this.bloodCountdownTimer = 0.2f;
					}
					if (this.gnomeKills > this.previousGnomeKillBlock + this.gnomeKillBlockSize) {
						this.previousGnomeKillBlock += this.gnomeKillBlockSize;
						this.ChangeBloodLevel(100);
					}
				}
				// Only level 5 has the graveyard tree.
				if (this.level == 5) {
					this.graveyardTree.PrivateUpdate();
				}
				// A loss sets timeUp false for the end controller. Outside survival raises the
				// fallback panel, which leads EndGame to continue the run inside. Every other case
				// uses the fade screen and finishes at the end screen.
				if (this.currentLife <= 0) {
					this.timeUp = false;
					if (this.gameType == Manager.CORE_DEFAULT && this.mapType == MAP_TYPE.MAP_STRAIGHT_LINE) {
						//outside survival
						if (!this.endGame) {
							this.SaveGame();
							this.endGame = true;
							this.PauseGame();
							this.survivalFadeIn.Hide(false);
						}
					} else {
						if (!this.endGame) {
							this.SaveGame();
							this.endGame = true;
							this.PauseGame();
							this.fadeInScreen.Hide(false);
							this.fadeInScreen.SetColor(new Color(129f, 129f, 129f, 0));
						}
					}
				}
				// The bar's target x is its start x plus the blood level; with a start of -200 and
				// blood 50, the target is -150. The bar rises toward the target at 75 units per
				// second, but a drop in blood snaps it straight down.
				float bloodMoveAmount = this.bloodLevelStartPos.x + this.currentBloodLevel;
				if (this.bloodTransform.localPosition.x < bloodMoveAmount) {
					this.bloodTransform.Translate(Vector3.right * Time.deltaTime * 75);
				} else {
					this.bloodTransform.localPosition = new Vector3(bloodMoveAmount, this.bloodTransform.localPosition.y, this.bloodTransform.localPosition.z);
				}
				// A new UpdateHUD coroutine starts every unpaused frame. Its code runs immediately
				// up to any yield, and an instance that yields finishes its remaining checks on
				// the next frame.
				this.StartCoroutine(this.UpdateHUD());
				// Default mode uses the timed survival schedule and all other modes use the
				// last-stand schedule.
				if (this.allowZombieGen) {
					if (this.gameType == Manager.CORE_DEFAULT) {
						this.GenerateSurvivalZombies();
					} else {
						this.GenerateLastStandZombies();
					}
				}
			} else {
				this.StartCoroutine(this.BounceSprite(this.tutorialImage1, 1.05f, 0.95f, 0.005f));
			}
		}
		// These two run every frame, including while paused, during EndGame and on the end screen.
		this.UpdateAllZombies();
		this.UpdateSplattersAndCombos();
	}
	
	/// <summary>
	/// A pack is built with one fast zombie per call and one call per frame, so a pack of eight
	/// takes eight frames.
	/// </summary>
	void GeneratePack() {
		this.GenerateFastZombie();
	
	}
	
	/// <summary>
	/// Last-stand schedule: random groups on a short timer, a fast-zombie pack every 30 s and,
	/// outside gnomefield, doggies every 5 s. gameTime only advances while this runs, which means
	/// unpaused frames with generation allowed.
	/// </summary>
	void GenerateLastStandZombies() {
		this.gameTime += Time.deltaTime;
		// Gnomefield gets an 8 s grace period of game time before anything spawns; other modes
		// start at once.
		if (this.gameType != Manager.CORE_GNOMEFIELD || this.gameTime > 8) {
			if (this.zombieCountdown > 0) {
				this.zombieCountdown -= Time.deltaTime;
			}
			if (this.zombieCountdown <= 0) {
				// Random.Range(0, 3) picks 0, 1 or 2 evenly. Group counts are inclusive: 3 to 6
				// for the two mixed groups and 0 to 4 for fat zombies. Inside maps then wait 0.4
				// to 1 s before the next group, and outside maps 0.2 to 0.5 s.
				int groupSelect = UnityEngine.Random.Range(0, 3);
				switch(groupSelect) {
					case 0:
						this.GenerateGroupOneZombies(3, 6);
						if (this.mapType == MAP_TYPE.MAP_CENTRE) {
							this.zombieCountdown = UnityEngine.Random.Range(0.4f, 1f);
						} else {
							this.zombieCountdown = UnityEngine.Random.Range(0.2f, 0.5f);
						}
						break;
					case 1:
						this.GenerateGroupTwoZombies(3, 6);
						if (this.mapType == MAP_TYPE.MAP_CENTRE) {
							this.zombieCountdown = UnityEngine.Random.Range(0.4f, 1f);
						} else {
							this.zombieCountdown = UnityEngine.Random.Range(0.2f, 0.5f);
						}
						break;
					case 2:
						this.GenerateFatZombies(0, 4);
						if (this.mapType == MAP_TYPE.MAP_CENTRE) {
							this.zombieCountdown = UnityEngine.Random.Range(0.4f, 1f);
						} else {
							this.zombieCountdown = UnityEngine.Random.Range(0.2f, 0.5f);
						}
						break;
				}
			}
			//every 30 seconds, pack
			float packTest = this.gameTime % 30;
			// The pack window is the first 0.1 s of every 30 s of game time, after the first
			// second. At gameTime 30.03, 30.03 % 30 = 0.03, so the howl plays and a pack of 4 to 8
			// is sized (the integer Range excludes 9). howlPlayed stops later frames of the same
			// window from restarting the pack, and it clears once the window has passed.
			if (packTest >= 0 && packTest < 0.1f && this.gameTime > 1f) {
				if (!this.howlPlayed) {
					//play howl sound
					this.howlSound.Play();
					this.howlPlayed = true;
					//make a pack
					this.generatingPack = true;
					this.currentPackSize = 0;
					this.maxPackSize = UnityEngine.Random.Range(4, 9);
					this.SetPackSize(this.maxPackSize);
				}
				this.generatingPack = true;
			} else {
				this.howlPlayed = false;
			}
			// One fast zombie per frame until currentPackSize meets maxPackSize, then the flag
			// drops. Frames still inside the window raise the flag again but find the pack full
			// and drop it.
			if (this.generatingPack) {
				if (this.currentPackSize < this.maxPackSize) {
					this.currentPackSize += 1;
					this.GeneratePack();
				} else {
					this.generatingPack = false;
				}
			}
			//last stand doggies
			if (this.gameType != Manager.CORE_GNOMEFIELD) {	
				float doggyTest = this.gameTime % 5;
				// Doggies are tried in the first 0.1 s of every 5 s, while currentDoggyCount is
				// under maxLastStandDoggies. A coin flip is made on each frame of that window
				// until one doggy is made, and doggyMade clears once the window ends.
				if (doggyTest >= 0 && doggyTest < 0.1f && this.gameTime > 1 && this.currentDoggyCount < this.maxLastStandDoggies) {
					int test = UnityEngine.Random.Range(0, 2);
					if (test == 0 && !this.doggyMade) {
						this.GenerateDoggyZombie();
						this.doggyMade = true;
					}
				} else {
					this.doggyMade = false;
				}
			}
		}
	}
	
	/// <summary>
	/// Survival schedule: stages keyed to gameTime grow the groups and shorten the gaps. Packs,
	/// doggies and, on outside maps, grannies run alongside the stages whatever the state of the
	/// current group.
	/// </summary>
	void GenerateSurvivalZombies() {
		this.gameTime += Time.deltaTime;
		if (this.zombieCountdown > 0) {
			this.zombieCountdown -= Time.deltaTime;
		}
		//if group is done, make a new one
		if (this.groupSize == 0 || (this.gameTime > 180 && this.groupSize < 25)) {
			if (this.allowZombieGen) {
				//first zombies
				if (this.gameTime > 0) {
					if (this.gameTime < 2) {
						// First 2 s: one generic zombie every 0.3 s. This and the next three
						// stages are skipped once topScore reaches 20000.
						if (this.topScore < 20000 && this.zombieCountdown <= 0) {
							this.zombieCountdown = 0.3f;
							this.GenerateGenericZombie();
						}
					}
				}
				//2-10 generic zombies
				if (this.gameTime > 2) {
					if (this.gameTime < 10) {
						if (this.topScore < 20000 && this.zombieCountdown <= 0) {
							// From 2 to 10 s, GenerateGenericZombiesOnly adds 2 or 3 zombies per
							// burst, every 0.3 to 0.5 s.
							this.zombieCountdown = UnityEngine.Random.Range(0.3f, 0.5f);
							this.GenerateGenericZombiesOnly();
						}
					}
				}
				//10 - 30
				if (this.gameTime > 10) {
					if (this.gameTime < 30) {
						if (this.topScore < 20000 && this.zombieCountdown <= 0) {
							this.zombieCountdown = UnityEngine.Random.Range(0.3f, 0.5f);
							this.GenerateGroupOneZombies(3, 5);
						}
					}
				}
				// 30 - 60
				if (this.gameTime > 30) {
					if (this.gameTime < 60) {
						if (this.topScore < 20000 && this.zombieCountdown <= 0) {
							this.zombieCountdown = UnityEngine.Random.Range(0.3f, 0.5f);
							// From 30 to 60 s, a coin flip chooses between the two mixed groups,
							// each 5 to 9 strong.
							int randomGenerate = UnityEngine.Random.Range(0, 2);
							if (randomGenerate == 0) {
								this.GenerateGroupOneZombies(5, 9);
							} else {
								this.GenerateGroupTwoZombies(5, 9);
							}
						}
					}
				}
				//60 -90
				if (this.gameTime > 60 && this.gameTime < 90 && !this.pauseZombieGeneration || (this.topScore >= 20000 && !this.pauseZombieGeneration)) {
					if (this.zombieCountdown <= 0) {
						this.zombieCountdown = UnityEngine.Random.Range(0.3f, 0.4f);
						int generateType = UnityEngine.Random.Range(0, 3);
						switch(generateType) {
							case 0:
								this.GenerateFatZombies(1, 4);
								break;
							case 1:
								this.GenerateGroupOneZombies(5, 15);
								break;
							case 2:
								this.GenerateGroupTwoZombies(5, 15);
								break;
						}
					}
				}
				// 90 sec +
				if (this.gameTime > 90 && !this.pauseZombieGeneration) {
					if (this.zombieCountdown <= 0) {
						// Past 90 s the gap falls to 0.1 to 0.2 s and the mixed groups grow to 10
						// to 20.
						this.zombieCountdown = UnityEngine.Random.Range(0.1f, 0.2f);
						int generateType = UnityEngine.Random.Range(0, 3);
						switch(generateType) {
							case 0:
								this.GenerateFatZombies(1, 4);
								break;
							case 1:
								this.GenerateGroupOneZombies(10, 20);
								break;
							case 2:
								this.GenerateGroupTwoZombies(10, 20);
								break;
						}
						
					}
				}
			}
		}
		//pack time
		float packTest = this.gameTime % 30;
		// The same 30 s pack window and one-per-frame pack build as in the last-stand schedule.
		if (packTest >= 0 && packTest < 0.1f && this.gameTime > 1f) {
			if (!this.howlPlayed) {
				//play howl sound
				this.howlSound.Play();
				this.howlPlayed = true;
				//make a pack
				this.generatingPack = true;
				this.currentPackSize = 0;
				this.maxPackSize = UnityEngine.Random.Range(4, 9);
				this.SetPackSize(this.maxPackSize);
			}
			this.generatingPack = true;
		} else {
			this.howlPlayed = false;
		}
		if (this.generatingPack) {
			if (this.currentPackSize < this.maxPackSize) {
				this.currentPackSize += 1;
				this.GeneratePack();
			} else {
				this.generatingPack = false;
			}
		}
		// Survival doggies need doCreateDogs and begin after 10 s. There is no doggy count limit
		// in this path.
		if (this.doCreateDogs) {
			float doggyTest = this.gameTime % 5;
			if (doggyTest >= 0 && doggyTest < 0.1f && this.gameTime > 10) {
				int test = UnityEngine.Random.Range(0, 2);
				if (test == 0 && !this.doggyMade) {
					this.GenerateDoggyZombie();
					this.doggyMade = true;
				}
			} else {
				this.doggyMade = false;
			}
		}
		if (this.mapType == MAP_TYPE.MAP_STRAIGHT_LINE) {
			//grannies, only outside level
			float packTest2 = this.gameTime % 60;
			// The granny window is the first 0.1 s of every 60 s, on outside maps only. It arms
			// doCreateGranny and clears grannyMade.
			if (packTest2 >= 0 && packTest2 < 0.1f && this.gameTime > 1f) {
				this.doCreateGranny = true;
				this.grannyMade = false;
			}
		}
		// Once armed, each frame rolls 1 in 100 (Range(0, 100) gives 0 to 99) while the granny
		// timer runs down. If the timer runs out first, a granny is made anyway unless one already
		// was. Either way the timer reloads from grannyGenerationTimer.
		if (this.doCreateGranny) {
			if (this.currentGrannyGenTime > 0) {
				this.currentGrannyGenTime -= Time.deltaTime;
				int grannyGenerate = UnityEngine.Random.Range(0, 100);
				if (grannyGenerate == 0 && !this.grannyMade) {
					this.GenerateGrannyZombie();
					this.grannyMade = true;
					this.doCreateGranny = false;
					this.currentGrannyGenTime = this.grannyGenerationTimer;
				}
			} else {
				if (!this.grannyMade) {
					this.GenerateGrannyZombie();
				}
				this.doCreateGranny = false;
				this.currentGrannyGenTime = this.grannyGenerationTimer;
			}
			
		}
	}
	
	void GenerateGenericZombiesOnly() {
		// Range(2, 4) gives 2 or 3 generic zombies.
		int groupAmount = UnityEngine.Random.Range(2, 4);
		for (int i = 0; i < groupAmount; i++) {
			this.GenerateGenericZombie();
		}
	}
	
	/// <summary>
	/// Draws an inclusive count in [minZombies, maxZombies], then flips a coin for each zombie
	/// between generic and GenerateBimboZombie. Once groupSize reaches 30 a zombie is skipped
	/// rather than retried, so the group can come out smaller than the draw.
	/// </summary>
	void GenerateGroupOneZombies(int minZombies, int maxZombies) {
		int groupAmount = UnityEngine.Random.Range(minZombies, maxZombies + 1);
		for (int i = 0; i < groupAmount; i++) {
			int typeSelect = UnityEngine.Random.Range(0, 2);
			if (typeSelect == 0) {
				if (this.groupSize < 30) {
					this.GenerateGenericZombie();
				}
			} else {
				if (this.groupSize < 30) {
					this.GenerateBimboZombie();
				}
			}
		}
	}
	
	/// <summary>
	/// Same draw and groupSize limit as GenerateGroupOneZombies, choosing between punk and student
	/// zombies.
	/// </summary>
	void GenerateGroupTwoZombies(int minZombies, int maxZombies) {
		int groupAmount = UnityEngine.Random.Range(minZombies, maxZombies + 1);
		for (int i = 0; i < groupAmount; i++) {
			int typeSelect = UnityEngine.Random.Range(0, 2);
			if (typeSelect == 0) {
				if (this.groupSize < 30) {
					this.GeneratePunkZombie();
				}
			} else {
				if (this.groupSize < 30) {
					this.GenerateStudentZombie();
				}
			}
		}
	}
	
	/// <summary>
	/// Each fat zombie is also skipped once groupSize reaches 30. A minimum of 0, as last stand
	/// passes, can yield none.
	/// </summary>
	void GenerateFatZombies(int minZombies, int maxZombies) {
		int generateAmount = UnityEngine.Random.Range(minZombies, maxZombies + 1);
		for (int i = 0; i < generateAmount; i++) {
			if (this.groupSize < 30) {
				this.GenerateFatZombie();
			}
		}
	}
	
	/// <summary>
	/// Called by Update every frame while endGame is set. Each call passes the time-up result to
	/// the end controller and clears weapon objects and doggies. It then counts currentEndGameTime
	/// down with the end zombie playing, or, once that timer is done, runs the fade and one of two
	/// outcomes.
	/// </summary>
	void EndGame() {
		this.endGameZombieController.SetEndCondition(this.timeUp);
		// Cleanup depends on the HUD layout: layout 1 removes gnomes and the mower. Layout 2
		// outside gnomefield removes turrets, the laser gate and the cannon. Gnomefield otherwise
		// removes only gnomes.
		if (this.weaponHUD == 1) {
			this.trail.DeactivateAllGnomes();
			this.trail.DestroyMower();
		} else if (this.weaponHUD == 2 && this.gameType != Manager.CORE_GNOMEFIELD) {
			this.trail.DeactivateAllTurrets();
			this.trail.TurnOffLaserGate();
			this.trail.DestroyCannon();
		} else if (this.gameType == Manager.CORE_GNOMEFIELD) {
			this.trail.DeactivateAllGnomes();
		}
		//reset / cancel doggies
		for (int i = 0; i < this.doggyZombieActiveList.Count; i++) {
			this.doggyZombieActiveList[i].ResetDoggy();
		}
		for (int i = 0; i < this.doggyZombieList.Count; i++) {
			this.doggyZombieList[i].transform.position = new Vector3(-1000, -1000, 0);
		}
		
		// Outside survival skips the end-zombie countdown because the run continues inside rather
		// than ending.
		if (this.currentEndGameTime <= 0 || (this.mapType == MAP_TYPE.MAP_STRAIGHT_LINE && this.gameType == Manager.CORE_DEFAULT)) {
			// currentFadeInTimer counts down from fadeInTime to -1.5. The fade alpha is 1 - timer
			// / fadeInTime: with fadeInTime 2.5, a timer of 1.25 gives 0.5 and 0 gives 1. The time
			// below zero delays the outcome branch by up to 1.5 s.
			if (this.currentFadeInTimer > -1.5f) {
				this.currentFadeInTimer -= Time.deltaTime;
				float fadeValue = 1 - (this.currentFadeInTimer / this.fadeInTime);
				Color screenColour = new Color(129f / 255f, 1f, 1f, fadeValue);
				// Outside survival raises the fallback panel instead of fading. On arrival the
				// panel snaps into place and the timer jumps to -0.2, which leaves 1.3 s before
				// the move inside.
				if (this.gameType == Manager.CORE_DEFAULT && this.mapType == MAP_TYPE.MAP_STRAIGHT_LINE) {
					this.survivalFadeIn.transform.Translate((this.fallbackScreenPos - this.survivalFadeIn.transform.localPosition).normalized * 5000f * Time.deltaTime);
					if (this.survivalFadeIn.transform.localPosition.y > this.fallbackScreenPos.y) {
						this.survivalFadeIn.transform.localPosition = this.fallbackScreenPos;
						this.currentFadeInTimer = -0.2f;
					}
				} else {
					this.fadeInScreen.SetColor(screenColour);
				}
			} else {
				// Outside survival does not end. The run continues on the matching inside level
				// with life restored from Manager, paused behind the tutorials and a fresh
				// countdown.
				if (this.gameType == Manager.CORE_DEFAULT && this.mapType == MAP_TYPE.MAP_STRAIGHT_LINE) {
					this.PauseGame();
					this.allowZombieGen = true;
					this.timeTextSizeChanged = false;
					this.timeText.SetCharacterSize(50);
					this.timeText.SetColor(this.normalColour);
					this.timeText.transform.position = this.timeTextPosition;
					this.MakeLifeWhite();
					//reset screen
					this.isHidingTutorials = false;
					this.tutorialImage1.transform.localPosition = this.tutorial1ScreenPos;
					this.tutorialImage2.transform.localPosition = this.tutorial2ScreenPos;
					this.screenDarkener.transform.localPosition = this.screenDarkenerScreenPos;
					
					// The outside background camera is switched off and the inside one is switched
					// on and centred.
					this.BackgroundCamera.gameObject.active = false;
					this.BackgroundCamera.gameObject.SetActiveRecursively(false);
					this.InsideBackgroundCamera.gameObject.active = true;
					this.InsideBackgroundCamera.transform.position = new Vector3(0, 0, 0);
					// Update slides the fallback panel back off screen on the following frames.
					this.slideFallbackScreenOff = true;
					this.endGame = false;
					// The map type is stored here and in Manager. Because this branch requires a
					// straight-line map, a later loss inside takes the end-screen path.
					this.mapType = MAP_TYPE.MAP_CENTRE;
					Manager.Instance().SetMapType(this.mapType);
					this.currentLife = Manager.Instance().life;
					this.isPaused = true;
					Manager.Instance().gamePaused = true;
					this.maxLastStandDoggies = 1;
					this.currentDoggyCount = 0;
					this.endGame = false;
					this.grannyMade = false;
					this.doggyMade = false;
					this.fadeInTime = 2.5f;
					this.currentFadeInTimer = this.fadeInTime;
					// At 150 s the survival schedule resumes in its past-90 s stage. Thirty
					// seconds later gameTime passes 180, and groups may then be topped up while
					// under 25.
					this.gameTime = 150;
					this.zombieCountdown = UnityEngine.Random.Range(0.8f, 0.2f);
					this.comboCount = 0;
					this.comboActive = false;
					this.bloodZombieCount = 0;
					this.comboPointsTotal = 0;
					this.pauseZombieGenerationTime = 4;
					this.currentPauseZombieGenerationTime = this.pauseZombieGenerationTime;
					this.pauseZombieGeneration = false;
					this.grannyGenerationTimer = 30;
					this.currentGrannyGenTime = this.grannyGenerationTimer;
					this.doCreateGranny = false;
					if (this.gameType == Manager.CORE_ADVANCED) {
						this.currentTime = 90;
						this.timeText.Text = this.currentTime.ToString();
					} else {
						this.timeText.Hide(true);
					}
					// Outside scenery pools are emptied. Index 0 is always taken until the list is
					// empty: the item is parked off screen, deactivated and returned to its
					// available list.
					if (this.level == 1) {
						while (this.activeForegroundObjects.Count != 0) {
							this.activeForegroundObjects[0].gameObject.transform.position = new Vector3(-1000, 0, -1000);
							this.activeForegroundObjects[0].gameObject.active = false;
							this.availableForegroundObjects.Add(this.activeForegroundObjects[0]);
							this.activeForegroundObjects.RemoveAt(0);
						}
						while (this.activeForegroundObjects2.Count != 0) {
							this.activeForegroundObjects2[0].gameObject.transform.position = new Vector3(-1000, 0, -1000);
							this.activeForegroundObjects2[0].gameObject.active = false;
							this.availableForegroundObjects2.Add(this.activeForegroundObjects2[0]);
							this.activeForegroundObjects2.RemoveAt(0);
						}
					} else if (this.level == 3) {
						while (this.activeLitter1.Count != 0) {
							this.activeLitter1[0].gameObject.transform.position = new Vector3(-1000, 0, -1000);
							this.activeLitter1[0].gameObject.active = false;
							this.availableLitter1.Add(this.activeLitter1[0]);
							this.activeLitter1.RemoveAt(0);
						}
						while (this.activeLitter2.Count != 0) {
							this.activeLitter2[0].gameObject.transform.position = new Vector3(-1000, 0, -1000);
							this.activeLitter2[0].gameObject.active = false;
							this.availableLitter2.Add(this.activeLitter2[0]);
							this.activeLitter2.RemoveAt(0);
						}
						while (this.activeLitter3.Count != 0) {
							this.activeLitter3[0].gameObject.transform.position = new Vector3(-1000, 0, -1000);
							this.activeLitter3[0].gameObject.active = false;
							this.availableLitter3.Add(this.activeLitter3[0]);
							this.activeLitter3.RemoveAt(0);
						}
						if (this.gameType != Manager.CORE_GNOMEFIELD) {
							this.RemoveTrolleys();
						}
					} else if (this.level == 5) {
						while (this.activeFog.Count != 0) {
							this.activeFog[0].gameObject.transform.position = new Vector3(-1000, 0, -1000);
							this.activeFog[0].gameObject.active = false;
							this.availableFog.Add(this.activeFog[0]);
							this.activeFog.RemoveAt(0);
						}
					}
					// The inside level root is activated, and level and defenceScript move to the
					// inside counterpart.
					if (this.level == 1) {
						//bed
						this.insideOriginalLevel.SetActiveRecursively(true);
						this.defenceScript = this.bed;
						this.level = 2;
					} else if (this.level == 3) {
						this.insideMall.SetActiveRecursively(true);
						this.defenceScript = this.counter;
						this.level = 4;
					} else if (this.level == 5) {
						this.insideGraveyard.SetActiveRecursively(true);
						this.defenceScript = this.sarcophagus;
						this.level = 6;
					}
					// Match HUD state with weapon selected
					if (this.weaponHUD == 1) {
						this.gunButton.Hide(true);
						this.nukeButton.Hide(true);
						this.SetWeapon(1);
						this.macheteActive = true;
					} else if (this.weaponHUD == 2) {
						this.laserGateButton.Hide(true);
						this.beamCannonButton.Hide(true);
						this.bombButton.Hide(true);
						this.SetWeapon(1);
						this.macheteActive = true;
					}
					// Every zombie still active is moved to x -750 and killed, so the inside level
					// starts empty.
					for (int i = 0; i < this.activeZombies.Count; i++) {
						this.activeZombies[i].transform.position = new Vector3(-750, 0, 0);
						this.activeZombies[i].KillZombie(5, true);
					}
					// The granny and boss warning are reset, and the countdown restarts before
					// play resumes.
					this.grannyZombie.Reset();
					this.bossWarning.Stop();
					this.countdown.StartCountdown();
					this.countdown.Activate();
				} else {
					// Every other finish pans away. The main camera moves right at 3000 units per
					// second while the end zombie, darkener and fade screen move left at the same
					// speed and the HUD at 4000.
					this.PauseGame();
					//pan cameras
					this.mainCamera.transform.Translate((Vector3.right * 3000f) * Time.deltaTime);
					this.endGameZombieController.gameObject.transform.Translate((Vector3.left * 3000f) * Time.deltaTime);
					this.screenDarkener.gameObject.transform.Translate((Vector3.left * 3000f) * Time.deltaTime);
					this.fadeInScreen.gameObject.transform.Translate((Vector3.left * 3000f) * Time.deltaTime);
					this.HUD.transform.Translate((Vector3.left * 4000f) * Time.deltaTime);
					//if camera is off screen, enable end game screen 
					if (this.mainCamera.transform.position.x >= 805 && !this.endScreenActive) {
						this.mainCamera.transform.position = new Vector3(805, 0, -500);
						//save everything
						Manager.Instance().score = this.currentScore;
						Manager.Instance().AddToTotalZombieKills(this.currentZombieKills);
						Manager.Instance().AddToStudentsKilled(this.currentTraineeKills);
						Manager.Instance().AddToGranniesKilled(this.currentGrannyKills);
						Manager.Instance().AddToCatsKilled(this.currentCatKills);
						Manager.Instance().SetCurrentFatKills(this.currentFatKills);
						Manager.Instance().SetCurrentDoggyKills(this.currentDoggyKills);
						if (this.threeMinutesWithoutSpecial) {
							Manager.Instance().UnlockSurvivalFor3Minutes();
						}
						// Kill unlocks need 100 gnome, 100 gun, 200 mower or 100 gas kills in this
						// run.
						if (this.gnomeKills >= 100) {
							Manager.Instance().UnlockKill100WithGnome();
						}
						if (this.gunKills >= 100) {
							Manager.Instance().UnlockKill100WithGun();
						}
						if (this.mowerKills >= 200) {
							Manager.Instance().UnlockKill200WithMower();
						}
						if (this.gasKills >= 100) {
							Manager.Instance().UnlockKill100WithGas();
						}
						// The default mode counts as a survival game and every other mode as a
						// freakout game.
						if (this.gameType == Manager.CORE_DEFAULT) {
							Manager.Instance().AddToSurvivalGamesPlayed();
						} else {
							Manager.Instance().AddToFreakoutGamesPlayed();
						}
						this.allowZombieGen = true;
						this.currentFadeInTimer = this.fadeInTime;
						this.timeTextSizeChanged = false;
						this.timeText.SetCharacterSize(50);
						this.timeText.SetColor(this.normalColour);
						this.timeText.transform.position = this.timeTextPosition;
						this.MakeLifeWhite();
						Manager.Instance().Save();
						this.gunButton.Hide(false);
						this.nukeButton.Hide(false);
						this.HUDCamera.gameObject.active = false;
						//reset end screen stuff
						this.endGameZombieController.gameObject.transform.localPosition = new Vector3(-136.9973f, -631.0509f, 3);
						this.screenDarkener.gameObject.transform.localPosition = new Vector3(1324.603f, 0, 3.1f);
						this.fadeInScreen.gameObject.transform.localPosition = new Vector3(-1240, 1045.749f, 51.84842f);
						this.HUD.transform.localPosition = new Vector3(-108.0331f, -280.0103f, 10);
						this.BackgroundCamera.gameObject.active = false;
						this.BackgroundCamera.gameObject.SetActiveRecursively(false);
						this.InsideBackgroundCamera.gameObject.active = false;
						this.InsideBackgroundCamera.gameObject.SetActiveRecursively(false);
						// Clearing endGame stops Update from calling EndGame, and endScreenActive
						// routes later frames to the end screen manager.
						this.endGame = false;
						this.endScreenManager.SetUp();
						//turn on end game screen
						this.endScreenActive = true;
					}
				}
			}
		} else {
			// Until the end timer expires, each frame updates the end zombie, kills every active
			// zombie and empties the scenery pools, the same clearing done before the move inside.
			this.currentEndGameTime -= Time.deltaTime;
			this.endGameZombieController.PrivateUpdate();
			for (int i = 0; i < this.activeZombies.Count; i++) {
				this.activeZombies[i].transform.position = new Vector3(-750, 0, 0);
				this.activeZombies[i].KillZombie(5, true);
			}
			if (this.level == 1) {
				while (this.activeForegroundObjects.Count != 0) {
					this.activeForegroundObjects[0].gameObject.transform.position = new Vector3(-1000, 0, -1000);
					this.activeForegroundObjects[0].gameObject.active = false;
					this.availableForegroundObjects.Add(this.activeForegroundObjects[0]);
					this.activeForegroundObjects.RemoveAt(0);
				}
				while (this.activeForegroundObjects2.Count != 0) {
					this.activeForegroundObjects2[0].gameObject.transform.position = new Vector3(-1000, 0, -1000);
					this.activeForegroundObjects2[0].gameObject.active = false;
					this.availableForegroundObjects2.Add(this.activeForegroundObjects2[0]);
					this.activeForegroundObjects2.RemoveAt(0);
				}
			} else if (this.level == 3) {
				while (this.activeLitter1.Count != 0) {
					this.activeLitter1[0].gameObject.transform.position = new Vector3(-1000, 0, -1000);
					this.activeLitter1[0].gameObject.active = false;
					this.availableLitter1.Add(this.activeLitter1[0]);
					this.activeLitter1.RemoveAt(0);
				}
				while (this.activeLitter2.Count != 0) {
					this.activeLitter2[0].gameObject.transform.position = new Vector3(-1000, 0, -1000);
					this.activeLitter2[0].gameObject.active = false;
					this.availableLitter2.Add(this.activeLitter2[0]);
					this.activeLitter2.RemoveAt(0);
				}
				while (this.activeLitter3.Count != 0) {
					this.activeLitter3[0].gameObject.transform.position = new Vector3(-1000, 0, -1000);
					this.activeLitter3[0].gameObject.active = false;
					this.availableLitter3.Add(this.activeLitter3[0]);
					this.activeLitter3.RemoveAt(0);
				}
				if (this.gameType != Manager.CORE_GNOMEFIELD) {
					this.RemoveTrolleys();
				}
			} else if (this.level == 5) {
				while (this.activeFog.Count != 0) {
					this.activeFog[0].gameObject.transform.position = new Vector3(-1000, 0, -1000);
					this.activeFog[0].gameObject.active = false;
					this.availableFog.Add(this.activeFog[0]);
					this.activeFog.RemoveAt(0);
				}
			}
		}
	}
	
	/// <summary>
	/// Unlocks special weapon buttons as the blood bar's x passes each slot's activation point, and
	/// locks them again when it falls back. Each slot's StateChanged flag makes the unlock run once
	/// per crossing, and dropping below clears both that flag and the slot's active flag. The three
	/// layouts are weaponHUD 1, weaponHUD 2 and gnomefield's own buttons.
	/// </summary>
	System.Collections.IEnumerator UpdateHUD() {
		if (this.gameType != Manager.CORE_GNOMEFIELD) {
			if (this.weaponHUD == 1) {
				//if nothing is active, select the machete
				if (!this.gnomeActive && !this.gunActive && !this.mowerActive && !this.nukeActive) {
					this.macheteActive = true;
				}
				if (!this.macheteActive) {
					this.macheteButton.SetToggleState("Available");
				} else {
					if (!this.macheteStateChanged) {
						this.macheteStateChanged = true;
						this.macheteButton.SetToggleState("Active");
						this.trail.EnableTrail();
					}
				}
				// The test uses the bar's position, not the blood level, so an unlock waits for
				// the bar's 75 units per second rise to reach the point.
				if (this.bloodTransform.localPosition.x > this.gnomeActivationPos.x) {
					if (!this.gnomeActive) {
						if (!this.gnomeStateChanged) {
							this.gnomeStateChanged = true;
							this.gnomeButton.SetToggleState(0);
							this.gnomeButton.controlIsEnabled = true;
						}
						// When the gnome slot is open but unused, this instance pauses here, so
						// its gun, mower and nuke checks run a frame later.
						yield return null;
					}
				} else {
					// Falling below the gnome point locks the slot and returns to the machete.
					this.gnomeButton.controlIsEnabled = false;
					this.gnomeActive = false;
					this.macheteActive = true;
					this.gnomeStateChanged = false;
				}
				if (this.bloodTransform.localPosition.x > this.gunActivationPos.x) {
					if (!this.gunActive) {
						if (!this.gunStateChanged) {
							this.gunStateChanged = true;
							this.gunButton.SetToggleState("Available");
							this.gunButton.controlIsEnabled = true;
						}
					}
				} else {
					this.gunButton.controlIsEnabled = false;
					this.gunActive = false;
					this.gunStateChanged = false;
				}
				if (this.bloodTransform.localPosition.x > this.mowerActivationPos.x) {
					if (!this.mowerActive) {
						if (!this.mowerStateChanged) {
							this.mowerStateChanged = true;
							this.mowerButton.SetToggleState("Available");
							this.mowerButton.controlIsEnabled = true;
						}
					}
				} else {
					// Falling below the mower point also destroys any mower in play.
					this.trail.DestroyMower();
					this.mowerButton.controlIsEnabled = false;
					this.mowerActive = false;
					this.mowerStateChanged = false;
				}
				if (this.bloodTransform.localPosition.x > this.nukeActivationPos.x) {
					if (!this.nukeActive) {
						if (!this.nukeStateChanged) {
							this.nukeStateChanged = true;
							this.nukeButton.SetToggleState("Available");
							this.nukeButton.controlIsEnabled = true;
						}
					}
				} else {
					this.nukeButton.controlIsEnabled = false;
					this.nukeActive = false;
					this.nukeStateChanged = false;
				}
			} else if (this.weaponHUD == 2) {
				//if nothing is active, select the machete
				if (!this.gnomeActive && !this.gunActive && !this.mowerActive && !this.nukeActive) {
					this.macheteActive = true;
				}
				if (!this.macheteActive) {
					this.laserSwordButton.SetToggleState("Available");
				} else {
					if (!this.macheteStateChanged) {
						this.macheteStateChanged = true;
						this.laserSwordButton.SetToggleState("Active");
						this.trail.EnableTrail();
					}
				}
				// While the laser gate is running, its slot is not touched, so it is neither
				// re-enabled nor locked during use.
				if (this.bloodTransform.localPosition.x > this.gnomeActivationPos.x && !this.laserGateRunning) {
					if (!this.gnomeActive) {
						if (!this.gnomeStateChanged) {
							this.gnomeStateChanged = true;
							this.laserGateButton.SetToggleState(0);
							this.laserGateButton.controlIsEnabled = true;
						}
						yield return null;
					}
				} else if (!this.laserGateRunning) {
					this.laserGateButton.controlIsEnabled = false;
					this.gnomeActive = false;
					this.macheteActive = true;
					this.gnomeStateChanged = false;
				}
				if (this.bloodTransform.localPosition.x > this.gunActivationPos.x) {
					if (!this.gunActive) {
						if (!this.gunStateChanged) {
							this.gunStateChanged = true;
							this.turretButton.SetToggleState("Available");
							this.turretButton.controlIsEnabled = true;
						}
					}
				} else {
					this.turretButton.controlIsEnabled = false;
					this.gunActive = false;
					this.gunStateChanged = false;
				}
				if (this.bloodTransform.localPosition.x > this.mowerActivationPos.x) {
					if (!this.mowerActive) {
						if (!this.mowerStateChanged) {
							this.mowerStateChanged = true;
							this.beamCannonButton.SetToggleState("Available");
							this.beamCannonButton.controlIsEnabled = true;
						}
					}
				} else {
					// Falling below this point destroys any beam cannon in play.
					this.trail.DestroyCannon();
					this.beamCannonButton.controlIsEnabled = false;
					this.mowerActive = false;
					this.mowerStateChanged = false;
				}
				if (this.bloodTransform.localPosition.x > this.nukeActivationPos.x) {
					if (!this.nukeActive) {
						if (!this.nukeStateChanged) {
							this.nukeStateChanged = true;
							this.bombButton.SetToggleState("Available");
							this.bombButton.controlIsEnabled = true;
						}
					}
				} else {
					this.bombButton.controlIsEnabled = false;
					this.nukeActive = false;
					this.nukeStateChanged = false;
				}
			}
		} else if (this.gameType == Manager.CORE_GNOMEFIELD) {
			// Gnomefield has no machete button; with no special weapon active, weapon 0 is forced.
			if (!this.gnomeActive && !this.gunActive && !this.mowerActive && !this.nukeActive) {
				//always machete here
				this.currentWeapon = 0;
			}
			if (this.bloodTransform.localPosition.x > this.gnomeActivationPos.x) {
				if (!this.gnomeActive) {
					if (!this.gnomeStateChanged) {
						this.gnomeStateChanged = true;
						// This first gnomefield slot is set Active when unlocked, while the other
						// three are set Available.
						this.gnomeButtonTwo.SetToggleState("Active");
						this.gnomeButtonTwo.controlIsEnabled = true;
					}
					yield return null;
				}
			} else {
				this.gnomeButtonTwo.controlIsEnabled = false;
				this.gnomeActive = false;
				this.gnomeStateChanged = false;
			}
			if (this.bloodTransform.localPosition.x > this.gunActivationPos.x) {
				if (!this.gunActive) {
					if (!this.gunStateChanged) {
						this.gunStateChanged = true;
						this.gnomeButtonThree.SetToggleState("Available");
						this.gnomeButtonThree.controlIsEnabled = true;
					}
				}
			} else {
				this.gnomeButtonThree.controlIsEnabled = false;
				this.gunActive = false;
				this.gunStateChanged = false;
			}
			if (this.bloodTransform.localPosition.x > this.mowerActivationPos.x) {
				if (!this.mowerActive) {
					if (!this.mowerStateChanged) {
						this.mowerStateChanged = true;
						this.gnomeButtonFour.SetToggleState("Available");
						this.gnomeButtonFour.controlIsEnabled = true;
					}
				}
			} else {
				this.gnomeButtonFour.controlIsEnabled = false;
				this.mowerActive = false;
				this.mowerStateChanged = false;
			}
			if (this.bloodTransform.localPosition.x > this.nukeActivationPos.x) {
				if (!this.nukeActive) {
					if (!this.nukeStateChanged) {
						this.nukeStateChanged = true;
						this.gnomeButtonFive.SetToggleState("Available");
						this.gnomeButtonFive.controlIsEnabled = true;
					}
				}
			} else {
				this.gnomeButtonFive.controlIsEnabled = false;
				this.nukeActive = false;
				this.nukeStateChanged = false;
			}
		}
	}
	
	/// <summary>
	/// Skips the remaining end-zombie countdown and fade. On the next EndGame call the timer is
	/// already -1.5, so the outcome branch runs at once; for outside survival that is the move
	/// inside.
	/// </summary>
	public void PressedQuickEnd() {
		this.currentFadeInTimer = -1.5f;
		this.currentEndGameTime = 0;
	}
	
	/// <summary>
	/// Shows the life text large (size 100) and red, at the red position for the current HUD.
	/// Outside gnomefield, a weaponHUD other than 1 or 2 keeps the text where it is.
	/// </summary>
	void MakeLifeRed() {
		this.lifeTextSizeChanged = true;
		this.lifeText.SetCharacterSize(100);
		this.lifeText.SetColor(this.red);
		if (this.gameType != Manager.CORE_GNOMEFIELD) {
			if (this.weaponHUD == 1) {
				this.lifeText.transform.localPosition = this.lifeTextRedPosition;
			} else if (this.weaponHUD == 2) {
				this.lifeText.transform.localPosition = this.nanoLifeTextRedPosition;
			}
		} else {
			this.lifeText.transform.localPosition = this.gnomeHUDRedTextPosition;
		}
	}
	
	/// <summary>
	/// Restores size 50, the normal colour and the normal position for the current HUD, and clears
	/// the red-state flag.
	/// </summary>
	void MakeLifeWhite() {
		this.lifeTextSizeChanged = false;
		this.lifeText.SetCharacterSize(50);
		this.lifeText.SetColor(this.normalColour);
		if (this.gameType != Manager.CORE_GNOMEFIELD) {
			if (this.weaponHUD == 1) {
				this.lifeText.transform.localPosition = this.lifeTextPosition;
			} else if (this.weaponHUD == 2) {
				this.lifeText.transform.localPosition = this.nanoLifeTextPosition;
			}
		} else {
			this.lifeText.transform.localPosition = this.gnomeHUDlifeTextPosition;
		}
	}
}
