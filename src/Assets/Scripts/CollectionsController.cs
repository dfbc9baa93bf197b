/*
 * Drives a rank-collection screen: nineteen coin sprites, twenty rank logos and one caption for
 * the rank name or the goal still to reach. Start wires each coin's button to an input handler,
 * creates one shine sprite per coin, and then calls SetUpCoins. SetUpCoins copies the rank flags
 * from the Manager singleton into private fields and shows or hides each coin and its shine to
 * match. The per-coin press methods read those cached flags and swap in one logo plus a caption.
 * Update loops a timed shine sweep over the coins, pausing between sweeps, while the pointer
 * handler and ResetLogo put the highest earned rank back on show.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CollectionsController : MonoBehaviour {
	/// <summary>
	/// Coin sprites 1 to 19 are assigned in the Unity inspector; Start needs every one of them set,
	/// each with a UIButton on its GameObject, or it throws on the first missing one.
	/// </summary>
	public PackedSprite coin1;
	public PackedSprite coin2;
	public PackedSprite coin3;
	public PackedSprite coin4;
	public PackedSprite coin5;
	public PackedSprite coin6;
	public PackedSprite coin7;
	public PackedSprite coin8;
	public PackedSprite coin9;
	public PackedSprite coin10;
	public PackedSprite coin11;
	public PackedSprite coin12;
	public PackedSprite coin13;
	public PackedSprite coin14;
	public PackedSprite coin15;
	public PackedSprite coin16;
	public PackedSprite coin17;
	public PackedSprite coin18;
	public PackedSprite coin19;
	/// <summary>
	/// Button components taken from the coin GameObjects in Start; they are used only to attach
	/// CoinInputDelegate.
	/// </summary>
	private UIButton coin1Button;
	private UIButton coin2Button;
	private UIButton coin3Button;
	private UIButton coin4Button;
	private UIButton coin5Button;
	private UIButton coin6Button;
	private UIButton coin7Button;
	private UIButton coin8Button;
	private UIButton coin9Button;
	private UIButton coin10Button;
	private UIButton coin11Button;
	private UIButton coin12Button;
	private UIButton coin13Button;
	private UIButton coin14Button;
	private UIButton coin15Button;
	private UIButton coin16Button;
	private UIButton coin17Button;
	private UIButton coin18Button;
	private UIButton coin19Button;
	/// <summary>
	/// There is one logo per rank, so twenty of them, one more than the coins; logo20 belongs to
	/// the rank that has no coin and can only be reached through Start or ResetLogo.
	/// </summary>
	public PackedSprite logo1;
	public PackedSprite logo2;
	public PackedSprite logo3;
	public PackedSprite logo4;
	public PackedSprite logo5;
	public PackedSprite logo6;
	public PackedSprite logo7;
	public PackedSprite logo8;
	public PackedSprite logo9;
	public PackedSprite logo10;
	public PackedSprite logo11;
	public PackedSprite logo12;
	public PackedSprite logo13;
	public PackedSprite logo14;
	public PackedSprite logo15;
	public PackedSprite logo16;
	public PackedSprite logo17;
	public PackedSprite logo18;
	public PackedSprite logo19;
	public PackedSprite logo20;
	/// <summary>
	/// Caption that shows either a rank name or the kill goal for a locked rank.
	/// </summary>
	public SpriteText rankText;
	/// <summary>
	/// Cached copies of Manager.Instance().rankN, written only by SetUpCoins; Start and the
	/// CoinNPressed methods read these, while ResetLogo reads the Manager directly.
	/// </summary>
	private bool rank1;
	private bool rank2;
	private bool rank3;
	private bool rank4;
	private bool rank5;
	private bool rank6;
	private bool rank7;
	private bool rank8;
	private bool rank9;
	private bool rank10;
	private bool rank11;
	private bool rank12;
	private bool rank13;
	private bool rank14;
	private bool rank15;
	private bool rank16;
	private bool rank17;
	private bool rank18;
	private bool rank19;
	private bool rank20;
	/// <summary>
	/// Prefab cloned once per coin in Start to make the shine overlays.
	/// </summary>
	public GameObject shine;
	/// <summary>
	/// Holds 19 shine sprites, where index i belongs to coin i+1, so shineList[0] sits on coin1 and
	/// shineList[18] on coin19.
	/// </summary>
	private IList<PackedSprite> shineList;
	/// <summary>
	/// Seconds elapsed in the current sweep, compared against multiples of triggerBlockTime and
	/// reset to 0 when the sweep ends.
	/// </summary>
	private float currentTime;
	/// <summary>
	/// Delay between successive shine groups; with 0.1 the seven groups start near 0, 0.1, 0.2 and
	/// so on up to 0.6 seconds, and the sweep closes after 0.7.
	/// </summary>
	private float triggerBlockTime;
	/// <summary>
	/// Length in seconds of the idle gap between sweeps.
	/// </summary>
	private float pauseTimer;
	/// <summary>
	/// Seconds spent in the current idle gap; it grows only while doShine is false.
	/// </summary>
	private float currentPauseTime;
	/// <summary>
	/// Selects the phase in Update: true runs the sweep, false counts the pause.
	/// </summary>
	private bool doShine;
	/// <summary>
	/// Each flag marks that its group has been triggered in this sweep, so the group plays once
	/// even though its time condition stays true on later frames; all seven are cleared together
	/// when the sweep ends.
	/// </summary>
	private bool row1Shined;
	private bool row2Shined;
	private bool row3Shined;
	private bool row4Shined;
	private bool row5Shined;
	private bool row6Shined;
	private bool row7Shined;

	/// <summary>
	/// The order matters here: the buttons and shine list must exist before SetUpCoins, because
	/// SetUpCoins indexes shineList and fills the rank fields that the final if-chain reads.
	/// </summary>
	private void Start ()
	{
		// GetComponent returns null when a coin has no UIButton, and the AddInputDelegate calls
		// below would then throw.
		this.coin1Button = this.coin1.gameObject.GetComponent<UIButton>();
		this.coin2Button = this.coin2.gameObject.GetComponent<UIButton>();
		this.coin3Button = this.coin3.gameObject.GetComponent<UIButton>();
		this.coin4Button = this.coin4.gameObject.GetComponent<UIButton>();
		this.coin5Button = this.coin5.gameObject.GetComponent<UIButton>();
		this.coin6Button = this.coin6.gameObject.GetComponent<UIButton>();
		this.coin7Button = this.coin7.gameObject.GetComponent<UIButton>();
		this.coin8Button = this.coin8.gameObject.GetComponent<UIButton>();
		this.coin9Button = this.coin9.gameObject.GetComponent<UIButton>();
		this.coin10Button = this.coin10.gameObject.GetComponent<UIButton>();
		this.coin11Button = this.coin11.gameObject.GetComponent<UIButton>();
		this.coin12Button = this.coin12.gameObject.GetComponent<UIButton>();
		this.coin13Button = this.coin13.gameObject.GetComponent<UIButton>();
		this.coin14Button = this.coin14.gameObject.GetComponent<UIButton>();
		this.coin15Button = this.coin15.gameObject.GetComponent<UIButton>();
		this.coin16Button = this.coin16.gameObject.GetComponent<UIButton>();
		this.coin17Button = this.coin17.gameObject.GetComponent<UIButton>();
		this.coin18Button = this.coin18.gameObject.GetComponent<UIButton>();
		this.coin19Button = this.coin19.gameObject.GetComponent<UIButton>();
		// Every coin shares one handler, so release, tap or move-off on any coin brings back the
		// highest-rank view through ResetLogo.
		this.coin1Button.AddInputDelegate(new EZInputDelegate(this.CoinInputDelegate));
		this.coin2Button.AddInputDelegate(new EZInputDelegate(this.CoinInputDelegate));
		this.coin3Button.AddInputDelegate(new EZInputDelegate(this.CoinInputDelegate));
		this.coin4Button.AddInputDelegate(new EZInputDelegate(this.CoinInputDelegate));
		this.coin5Button.AddInputDelegate(new EZInputDelegate(this.CoinInputDelegate));
		this.coin6Button.AddInputDelegate(new EZInputDelegate(this.CoinInputDelegate));
		this.coin7Button.AddInputDelegate(new EZInputDelegate(this.CoinInputDelegate));
		this.coin8Button.AddInputDelegate(new EZInputDelegate(this.CoinInputDelegate));
		this.coin9Button.AddInputDelegate(new EZInputDelegate(this.CoinInputDelegate));
		this.coin10Button.AddInputDelegate(new EZInputDelegate(this.CoinInputDelegate));
		this.coin11Button.AddInputDelegate(new EZInputDelegate(this.CoinInputDelegate));
		this.coin12Button.AddInputDelegate(new EZInputDelegate(this.CoinInputDelegate));
		this.coin13Button.AddInputDelegate(new EZInputDelegate(this.CoinInputDelegate));
		this.coin14Button.AddInputDelegate(new EZInputDelegate(this.CoinInputDelegate));
		this.coin15Button.AddInputDelegate(new EZInputDelegate(this.CoinInputDelegate));
		this.coin16Button.AddInputDelegate(new EZInputDelegate(this.CoinInputDelegate));
		this.coin17Button.AddInputDelegate(new EZInputDelegate(this.CoinInputDelegate));
		this.coin18Button.AddInputDelegate(new EZInputDelegate(this.CoinInputDelegate));
		this.coin19Button.AddInputDelegate(new EZInputDelegate(this.CoinInputDelegate));
		this.shineList = new List<PackedSprite>();
		// One clone is made before the loop and 18 inside it, which gives exactly the 19 entries
		// that the fixed indices 0 to 18 below expect.
		GameObject shineObject = (GameObject)UnityEngine.Object.Instantiate(this.shine);
		PackedSprite shineSprite = shineObject.GetComponent<PackedSprite>();
		this.shineList.Add(shineSprite);
		for (int i = 0; i < 18; i++) 
		{
			shineObject = (GameObject)UnityEngine.Object.Instantiate(this.shine);
			shineSprite = shineObject.GetComponent<PackedSprite>();
			this.shineList.Add(shineSprite);
		}
		// Each shine is placed at its coin's position moved 1 unit toward negative z, so it layers
		// apart from the coin along z while keeping the same x and y.
		Vector3 position = coin1.transform.position;
		position.z -= 1f;
		this.shineList[0].transform.position = position;
		// Parenting comes after the world position is set, so the shine keeps that position and
		// then follows the coin whenever the coin moves.
		this.shineList[0].transform.parent = coin1.transform;
		position = coin2.transform.position;
		position.z -= 1f;
		this.shineList[1].transform.position = position;
		this.shineList[1].transform.parent = coin2.transform;
		position = coin3.transform.position;
		position.z -= 1f;
		this.shineList[2].transform.position = position;
		this.shineList[2].transform.parent = coin3.transform;
		position = coin4.transform.position;
		position.z -= 1f;
		this.shineList[3].transform.position = position;
		this.shineList[3].transform.parent = coin4.transform;
		position = coin5.transform.position;
		position.z -= 1f;
		this.shineList[4].transform.position = position;
		this.shineList[4].transform.parent = coin5.transform;
		position = coin6.transform.position;
		position.z -= 1f;
		this.shineList[5].transform.position = position;
		this.shineList[5].transform.parent = coin6.transform;
		position = coin7.transform.position;
		position.z -= 1f;
		this.shineList[6].transform.position = position;
		this.shineList[6].transform.parent = coin7.transform;
		position = coin8.transform.position;
		position.z -= 1f;
		this.shineList[7].transform.position = position;
		this.shineList[7].transform.parent = coin8.transform;
		position = coin9.transform.position;
		position.z -= 1f;
		this.shineList[8].transform.position = position;
		this.shineList[8].transform.parent = coin9.transform;
		position = coin10.transform.position;
		position.z -= 1f;
		this.shineList[9].transform.position = position;
		this.shineList[9].transform.parent = coin10.transform;
		position = coin11.transform.position;
		position.z -= 1f;
		this.shineList[10].transform.position = position;
		this.shineList[10].transform.parent = coin11.transform;
		position = coin12.transform.position;
		position.z -= 1f;
		this.shineList[11].transform.position = position;
		this.shineList[11].transform.parent = coin12.transform;
		position = coin13.transform.position;
		position.z -= 1f;
		this.shineList[12].transform.position = position;
		this.shineList[12].transform.parent = coin13.transform;
		position = coin14.transform.position;
		position.z -= 1f;
		this.shineList[13].transform.position = position;
		this.shineList[13].transform.parent = coin14.transform;
		position = coin15.transform.position;
		position.z -= 1f;
		this.shineList[14].transform.position = position;
		this.shineList[14].transform.parent = coin15.transform;
		position = coin16.transform.position;
		position.z -= 1f;
		this.shineList[15].transform.position = position;
		this.shineList[15].transform.parent = coin16.transform;
		position = coin17.transform.position;
		position.z -= 1f;
		this.shineList[16].transform.position = position;
		this.shineList[16].transform.parent = coin17.transform;
		position = coin18.transform.position;
		position.z -= 1f;
		this.shineList[17].transform.position = position;
		this.shineList[17].transform.parent = coin18.transform;
		position = coin19.transform.position;
		position.z -= 1f;
		this.shineList[18].transform.position = position;
		this.shineList[18].transform.parent = coin19.transform;
		// Timers start so that the first sweep begins at once, since doShine is true and
		// currentPauseTime is 0, and the next sweep comes about 4 seconds after that one ends.
		this.currentTime = 0f;
		this.triggerBlockTime = 0.1f;
		this.pauseTimer = 4f;
		this.currentPauseTime = 0f;
		this.doShine = true;
		this.row1Shined = false;
		this.row2Shined = false;
		this.row3Shined = false;
		this.row4Shined = false;
		this.row5Shined = false;
		this.row6Shined = false;
		this.row7Shined = false;
		// SetUpCoins calls ResetLogo itself, and the hide-and-show below then redoes that work
		// from the cached fields.
		this.SetUpCoins ();
		this.HideAllLogos();
		// The checks run from the highest rank down, so only the best earned rank's logo and name
		// are shown; if no flag is set, every logo stays hidden and rankText keeps the text it
		// already had.
		if(this.rank20)
		{
			this.logo20.Hide(false);
			this.rankText.Text = "BARACK EMBALMER";
		}
		else if(this.rank19)
		{
			// This branch also unhides shineList[18], the shine on coin19; no other branch touches
			// a shine.
			this.shineList[18].Hide(false);
			this.logo19.Hide(false);
			this.rankText.Text = "REAPER";
		}
		else if(this.rank18)
		{
			this.logo18.Hide(false);
			this.rankText.Text = "DEADONATOR";
		}
		else if(this.rank17)
		{
			this.logo17.Hide(false);
			this.rankText.Text = "GATEKEEPER";
		}
		else if(this.rank16)
		{
			this.logo16.Hide(false);
			this.rankText.Text = "KEYMASTER";
		}
		else if(this.rank15)
		{
			this.logo15.Hide(false);
			this.rankText.Text = "FUNERAL DIRECTOR";
		}
		else if(this.rank14)
		{
			this.logo14.Hide(false);
			this.rankText.Text = "MORTUARY AND AUTOPSY SALES MANAGER";
		}
		else if(this.rank13)
		{
			this.logo13.Hide(false);
			this.rankText.Text = "APPRENTICE EMBALMER";
		}
		else if(this.rank12)
		{
			this.logo12.Hide(false);
			this.rankText.Text = "MORTUARY BEAUTICIAN";
		}
		else if(this.rank11)
		{
			this.logo11.Hide(false);
			this.rankText.Text = "UNDERTAKER";
		}
		else if(this.rank10)
		{
			this.logo10.Hide(false);
			this.rankText.Text = "ASH WILLIAMS";
		}
		else if(this.rank9)
		{
			this.logo9.Hide(false);
			this.rankText.Text = "SHAUN";
		}
		else if(this.rank8)
		{
			this.logo8.Hide(false);
			this.rankText.Text = "SECURITY GUARD";
		}
		else if(this.rank7)
		{
			this.logo7.Hide(false);
			this.rankText.Text = "GUARD DOG";
		}
		else if(this.rank6)
		{
			this.logo6.Hide(false);
			this.rankText.Text = "NEIGHBOURHOOD WATCH";
		}
		else if(this.rank5)
		{
			this.logo5.Hide(false);
			this.rankText.Text = "HOUSE SITTER";
		}
		else if(this.rank4)
		{
			this.logo4.Hide(false);
			this.rankText.Text = "NOSY NEIGHBOUR";
		}
		else if(this.rank3)
		{
			this.logo3.Hide(false);
			this.rankText.Text = "GREENTHUMB";
		}
		else if(this.rank2)
		{
			this.logo2.Hide(false);
			this.rankText.Text = "TRAINEE";
		}
		else if(this.rank1)
		{
			this.logo1.Hide(false);
			this.rankText.Text = "NEWBIE";
		}
	}
	
	/// <summary>
	/// Each frame runs one of two phases: during the sweep, at most one shine group fires per frame
	/// because of the else-if chain; during the pause, time accumulates until pauseTimer is
	/// reached.
	/// </summary>
	private void Update ()
	{
		if (this.doShine) 
		{
			this.currentTime += Time.deltaTime;
			// The first group needs currentTime > 0, so it fires on the first sweep frame with a
			// positive deltaTime.
			if(!this.row1Shined && this.currentTime > 0f)
			{
				this.shineList[0].PlayAnim(0);
				this.row1Shined = true;
			}
			else if(!this.row2Shined && this.currentTime > this.triggerBlockTime)
			{
				// The groups trigger indices {0}, {1,5}, {2,6,10}, {3,7,11,15}, {4,8,12,16},
				// {9,13,17} and {14,18}, covering all 19 shines once each; after a long frame that
				// passes several thresholds, the waiting groups fire one per frame in order.
				this.shineList[1].PlayAnim(0);
				this.shineList[5].PlayAnim(0);
				this.row2Shined = true;
			}
			else if(!this.row3Shined && this.currentTime > this.triggerBlockTime * 2)
			{
				this.shineList[2].PlayAnim(0);
				this.shineList[6].PlayAnim(0);
				this.shineList[10].PlayAnim(0);
				this.row3Shined = true;
			}
			else if(!this.row4Shined && this.currentTime > this.triggerBlockTime * 3)
			{
				this.shineList[3].PlayAnim(0);
				this.shineList[7].PlayAnim(0);
				this.shineList[11].PlayAnim(0);
				this.shineList[15].PlayAnim(0);
				this.row4Shined = true;
			}
			else if(!this.row5Shined && this.currentTime > this.triggerBlockTime * 4)
			{
				this.shineList[4].PlayAnim(0);
				this.shineList[8].PlayAnim(0);
				this.shineList[12].PlayAnim(0);
				this.shineList[16].PlayAnim(0);
				this.row5Shined = true;
			}
			else if(!this.row6Shined && this.currentTime > this.triggerBlockTime * 5)
			{
				this.shineList[9].PlayAnim(0);
				this.shineList[13].PlayAnim(0);
				this.shineList[17].PlayAnim(0);
				this.row6Shined = true;
			}
			else if(!this.row7Shined && this.currentTime > this.triggerBlockTime * 6)
			{
				this.shineList[14].PlayAnim(0);
				this.shineList[18].PlayAnim(0);
				this.row7Shined = true;
			}
			else if(this.currentTime > this.triggerBlockTime * 7)
			{
				// This branch runs only once all seven groups have fired and more than 7 ×
				// triggerBlockTime (0.7 s) has passed; it clears the row flags and switches to the
				// pause phase.
				this.currentTime = 0f;
				this.doShine = false;
				this.row1Shined = false;
				this.row2Shined = false;
				this.row3Shined = false;
				this.row4Shined = false;
				this.row5Shined = false;
				this.row6Shined = false;
				this.row7Shined = false;
			}
		}
		else 
		{
			// For example, with deltaTime 0.02 the pause reaches 4 seconds after about 200 frames;
			// the counter is then zeroed so the next pause starts fresh.
			this.currentPauseTime += Time.deltaTime;
			if(this.currentPauseTime >= this.pauseTimer)
			{
				this.doShine = true;
				this.currentPauseTime = 0f;
			}
		}
	}

	/// <summary>
	/// Unlike the other press methods, this one shows logo1 and its name without checking rank1.
	/// </summary>
	public void Coin1Pressed()
	{
		this.HideAllLogos();
		this.logo1.Hide(false);
		this.rankText.Text = "NEWBIE";
	}

	/// <summary>
	/// Coin2Pressed through Coin19Pressed all follow one pattern: hide every logo, then show this
	/// coin's logo and rank name if the cached flag is set, otherwise leave all logos hidden and
	/// show the kill goal for that rank.
	/// </summary>
	public void Coin2Pressed()
	{
		this.HideAllLogos();
		if(this.rank2)
		{
			this.logo2.Hide(false);
			this.rankText.Text = "TRAINEE";
		}
		else
		{
			// In the locked case no logo is shown, so only the caption changes.
			this.rankText.Text = "KILL AT LEAST 1 ZOMBIE";
		}
	}

	public void Coin3Pressed()
	{
		this.HideAllLogos();
		if(this.rank3)
		{
			this.logo3.Hide(false);
			this.rankText.Text = "GREENTHUMB";
		}
		else
		{
			this.rankText.Text = "KILL 200 ZOMBIES";
		}
	}

	public void Coin4Pressed()
	{
		this.HideAllLogos();
		if(this.rank4)
		{
			this.logo4.Hide(false);
			this.rankText.Text = "NOSY NEIGHBOUR";
		}
		else
		{
			this.rankText.Text = "KILL 500 ZOMBIES";
		}
	}

	public void Coin5Pressed()
	{
		this.HideAllLogos();
		if(this.rank5)
		{
			this.logo5.Hide(false);
			this.rankText.Text = "HOUSE SITTER";
		}
		else
		{
			this.rankText.Text = "KILL 1000 ZOMBIES";
		}
	}

	public void Coin6Pressed()
	{
		this.HideAllLogos();
		if(this.rank6)
		{
			this.logo6.Hide(false);
			this.rankText.Text = "NEIGHBOURHOOD WATCH";
		}
		else
		{
			this.rankText.Text = "KILL 1500 ZOMBIES";
		}
	}

	public void Coin7Pressed()
	{
		this.HideAllLogos();
		if(this.rank7)
		{
			this.logo7.Hide(false);
			this.rankText.Text = "GUARD DOG";
		}
		else
		{
			this.rankText.Text = "KILL 5 000 ZOMBIES";
		}
	}

	public void Coin8Pressed()
	{
		this.HideAllLogos();
		if(this.rank8)
		{
			this.logo8.Hide(false);
			this.rankText.Text = "SECURITY GUARD";
		}
		else
		{
			this.rankText.Text = "KILL 10 000 ZOMBIES";
		}
	}

	public void Coin9Pressed()
	{
		this.HideAllLogos();
		if(this.rank9)
		{
			this.logo9.Hide(false);
			this.rankText.Text = "SHAUN";
		}
		else
		{
			this.rankText.Text = "KILL 20 000 ZOMBIES";
		}
	}

	public void Coin10Pressed()
	{
		this.HideAllLogos();
		if(this.rank10)
		{
			this.logo10.Hide(false);
			this.rankText.Text = "ASH WILLIAMS";
		}
		else
		{
			this.rankText.Text = "KILL 40 000 ZOMBIES";
		}
	}

	public void Coin11Pressed()
	{
		this.HideAllLogos();
		if(this.rank11)
		{
			this.logo11.Hide(false);
			this.rankText.Text = "UNDERTAKER";
		}
		else
		{
			this.rankText.Text = "KILL 60 000 ZOMBIES";
		}
	}

	public void Coin12Pressed()
	{
		this.HideAllLogos();
		if(this.rank12)
		{
			this.logo12.Hide(false);
			this.rankText.Text = "MORTUARY BEAUTICIAN";
		}
		else
		{
			this.rankText.Text = "KILL 80 000 ZOMBIES";
		}
	}

	public void Coin13Pressed()
	{
		this.HideAllLogos();
		if(this.rank13)
		{
			this.logo13.Hide(false);
			this.rankText.Text = "APPRENTICE EMBALMER";
		}
		else
		{
			this.rankText.Text = "KILL 100 000 ZOMBIES";
		}
	}

	public void Coin14Pressed()
	{
		this.HideAllLogos();
		if(this.rank14)
		{
			this.logo14.Hide(false);
			this.rankText.Text = "MORTUARY AND AUTOPSY SALES MANAGER";
		}
		else
		{
			this.rankText.Text = "KILL 200 000 ZOMBIES";
		}
	}

	public void Coin15Pressed()
	{
		this.HideAllLogos();
		if(this.rank15)
		{
			this.logo15.Hide(false);
			this.rankText.Text = "FUNERAL DIRECTOR";
		}
		else
		{
			this.rankText.Text = "KILL 300 000 ZOMBIES";
		}
	}

	public void Coin16Pressed()
	{
		this.HideAllLogos();
		if(this.rank16)
		{
			this.logo16.Hide(false);
			this.rankText.Text = "KEYMASTER";
		}
		else
		{
			this.rankText.Text = "KILL 400 000 ZOMBIES";
		}
	}

	public void Coin17Pressed()
	{
		this.HideAllLogos();
		if(this.rank17)
		{
			this.logo17.Hide(false);
			this.rankText.Text = "GATEKEEPER";
		}
		else
		{
			this.rankText.Text = "KILL 500 000 ZOMBIES";
		}
	}

	public void Coin18Pressed()
	{
		this.HideAllLogos();
		if(this.rank18)
		{
			this.logo18.Hide(false);
			this.rankText.Text = "DEADONATOR";
		}
		else
		{
			this.rankText.Text = "KILL 750 000 ZOMBIES";
		}
	}

	public void Coin19Pressed()
	{
		this.HideAllLogos();
		if(this.rank19)
		{
			this.logo19.Hide(false);
			this.rankText.Text = "REAPER";
		}
		else
		{
			this.rankText.Text = "KILL A MILLION ZOMBIES!!";
		}
	}

	/// <summary>
	/// Does the same work as the if-chain in Start but reads the flags live from
	/// Manager.Instance(), so the displayed rank can change here before SetUpCoins refreshes the
	/// cached fields.
	/// </summary>
	public void ResetLogo()
	{
		this.HideAllLogos();
		// Checks go from rank20 down and the first true flag wins; if every flag is false, all
		// logos stay hidden and rankText is left as it was.
		if(Manager.Instance().rank20)
		{
			this.logo20.Hide(false);
			this.rankText.Text = "BARACK EMBALMER";
		}
		else if(Manager.Instance().rank19)
		{
			this.logo19.Hide(false);
			this.rankText.Text = "REAPER";
		}
		else if(Manager.Instance().rank18)
		{
			this.logo18.Hide(false);
			this.rankText.Text = "DEADONATOR";
		}
		else if(Manager.Instance().rank17)
		{
			this.logo17.Hide(false);
			this.rankText.Text = "GATEKEEPER";
		}
		else if(Manager.Instance().rank16)
		{
			this.logo16.Hide(false);
			this.rankText.Text = "KEYMASTER";
		}
		else if(Manager.Instance().rank15)
		{
			this.logo15.Hide(false);
			this.rankText.Text = "FUNERAL DIRECTOR";
		}
		else if(Manager.Instance().rank14)
		{
			this.logo14.Hide(false);
			this.rankText.Text = "MORTUARY AND AUTOPSY SALES MANAGER";
		}
		else if(Manager.Instance().rank13)
		{
			this.logo13.Hide(false);
			this.rankText.Text = "APPRENTICE EMBALMER";
		}
		else if(Manager.Instance().rank12)
		{
			this.logo12.Hide(false);
			this.rankText.Text = "MORTUARY BEAUTICIAN";
		}
		else if(Manager.Instance().rank11)
		{
			this.logo11.Hide(false);
			this.rankText.Text = "UNDERTAKER";
		}
		else if(Manager.Instance().rank10)
		{
			this.logo10.Hide(false);
			this.rankText.Text = "ASH WILLIAMS";
		}
		else if(Manager.Instance().rank9)
		{
			this.logo9.Hide(false);
			this.rankText.Text = "SHAUN";
		}
		else if(Manager.Instance().rank8)
		{
			this.logo8.Hide(false);
			this.rankText.Text = "SECURITY GUARD";
		}
		else if(Manager.Instance().rank7)
		{
			this.logo7.Hide(false);
			this.rankText.Text = "GUARD DOG";
		}
		else if(Manager.Instance().rank6)
		{
			this.logo6.Hide(false);
			this.rankText.Text = "NEIGHBOURHOOD WATCH";
		}
		else if(Manager.Instance().rank5)
		{
			this.logo5.Hide(false);
			this.rankText.Text = "HOUSE SITTER";
		}
		else if(Manager.Instance().rank4)
		{
			this.logo4.Hide(false);
			this.rankText.Text = "NOSY NEIGHBOUR";
		}
		else if(Manager.Instance().rank3)
		{
			this.logo3.Hide(false);
			this.rankText.Text = "GREENTHUMB";
		}
		else if(Manager.Instance().rank2)
		{
			this.logo2.Hide(false);
			this.rankText.Text = "TRAINEE";
		}
		else if(Manager.Instance().rank1)
		{
			this.logo1.Hide(false);
			this.rankText.Text = "NEWBIE";
		}
	}

	/// <summary>
	/// Hides all twenty logos so that each caller can then show at most one.
	/// </summary>
	private void HideAllLogos()
	{
		this.logo1.Hide(true);
		this.logo2.Hide(true);
		this.logo3.Hide(true);
		this.logo4.Hide(true);
		this.logo5.Hide(true);
		this.logo6.Hide(true);
		this.logo7.Hide(true);
		this.logo8.Hide(true);
		this.logo9.Hide(true);
		this.logo10.Hide(true);
		this.logo11.Hide(true);
		this.logo12.Hide(true);
		this.logo13.Hide(true);
		this.logo14.Hide(true);
		this.logo15.Hide(true);
		this.logo16.Hide(true);
		this.logo17.Hide(true);
		this.logo18.Hide(true);
		this.logo19.Hide(true);
		this.logo20.Hide(true);
	}

	/// <summary>
	/// Attached to every coin button in Start, this handler restores the highest-rank logo and
	/// caption, replacing whatever a CoinNPressed call had put up.
	/// </summary>
	private void CoinInputDelegate(ref POINTER_INFO ptr)
	{
		// Only the end of an interaction counts (release, release off, move off or tap); presses
		// and drags do nothing here.
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE || ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE_OFF || ptr.evt == POINTER_INFO.INPUT_EVENT.MOVE_OFF || 
			ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
			this.ResetLogo();
	}

	/// <summary>
	/// Copies each Manager rank flag from 1 to 19 into its cached field and shows the matching coin
	/// and its shine only when the flag is set; rank20 has no coin, so only its flag is copied.
	/// </summary>
	public void SetUpCoins()
	{
		// ResetLogo runs first because it reads Manager directly and does not rely on the cached
		// fields assigned below.
		this.ResetLogo();
		if(Manager.Instance().rank1)
		{
			// A coin and its shine are always shown or hidden together, so a locked coin never
			// shows a shine even though Update still calls PlayAnim on it.
			this.shineList[0].Hide(false);
			this.coin1.Hide(false);
			rank1 = true;
		}
		else
		{ 
			this.shineList[0].Hide(true);
			this.coin1.Hide(true);
			rank1 = false;
		}
		if(Manager.Instance().rank2)
		{
			this.shineList[1].Hide(false);
			this.coin2.Hide(false);
			this.rank2 = true;
		}
		else
		{ 
			this.shineList[1].Hide(true);
			this.coin2.Hide(true);
			this.rank2 = false;
		}
		if(Manager.Instance().rank3)
		{
			this.shineList[2].Hide(false);
			this.coin3.Hide(false);
			rank3 = true;
		}
		else
		{ 
			this.shineList[2].Hide(true);
			this.coin3.Hide(true);
			rank3 = false;
		}
		if(Manager.Instance().rank4)
		{
			this.shineList[3].Hide(false);
			this.coin4.Hide(false);
			rank4 = true;
		}
		else
		{ 
			this.shineList[3].Hide(true);
			this.coin4.Hide(true);
			rank4 = false;
		}
		if(Manager.Instance().rank5)
		{
			this.shineList[4].Hide(false);
			this.coin5.Hide(false);
			rank5 = true;
		}
		else
		{ 
			this.shineList[4].Hide(true);
			this.coin5.Hide(true);
			rank5 = false;
		}
		if(Manager.Instance().rank6)
		{
			this.shineList[5].Hide(false);
			this.coin6.Hide(false);
			rank6 = true;
		}
		else
		{ 
			this.shineList[5].Hide(true);
			this.coin6.Hide(true);
			rank6 = false;
		}
		if(Manager.Instance().rank7)
		{
			this.shineList[6].Hide(false);
			this.coin7.Hide(false);
			rank7 = true;
		}
		else
		{ 
			this.shineList[6].Hide(true);
			this.coin7.Hide(true);
			rank7 = false;
		}
		if(Manager.Instance().rank8)
		{
			this.shineList[7].Hide(false);
			this.coin8.Hide(false);
			rank8 = true;
		}
		else
		{ 
			this.shineList[7].Hide(true);
			this.coin8.Hide(true);
			rank8 = false;
		}
		if(Manager.Instance().rank9)
		{
			this.shineList[8].Hide(false);
			this.coin9.Hide(false);
			rank9 = true;
		}
		else
		{ 
			this.shineList[8].Hide(true);
			this.coin9.Hide(true);
			rank9 = false;
		}
		if(Manager.Instance().rank10)
		{
			this.shineList[9].Hide(false);
			this.coin10.Hide(false);
			rank10 = true;
		}
		else
		{ 
			this.shineList[9].Hide(true);
			this.coin10.Hide(true);
			rank10 = false;
		}
		if(Manager.Instance().rank11)
		{
			this.shineList[10].Hide(false);
			this.coin11.Hide(false);
			rank11 = true;
		}
		else
		{ 
			this.shineList[10].Hide(true);
			this.coin11.Hide(true);
			rank11 = false;
		}
		if(Manager.Instance().rank12)
		{
			this.shineList[11].Hide(false);
			this.coin12.Hide(false);
			rank12 = true;
		}
		else
		{ 
			this.shineList[11].Hide(true);
			this.coin12.Hide(true);
			rank12 = false;
		}
		if(Manager.Instance().rank13)
		{
			this.shineList[12].Hide(false);
			this.coin13.Hide(false);
			rank13 = true;
		}
		else
		{ 
			this.shineList[12].Hide(true);
			this.coin13.Hide(true);
			rank13 = false;
		}
		if(Manager.Instance().rank14)
		{
			this.shineList[13].Hide(false);
			this.coin14.Hide(false);
			rank14 = true;
		}
		else
		{ 
			this.shineList[13].Hide(true);
			this.coin14.Hide(true);
			rank14 = false;
		}
		if(Manager.Instance().rank15)
		{
			this.shineList[14].Hide(false);
			this.coin15.Hide(false);
			rank15 = true;
		}
		else
		{ 
			this.shineList[14].Hide(true);
			this.coin15.Hide(true);
			rank15 = false;
		}
		if(Manager.Instance().rank16)
		{
			this.shineList[15].Hide(false);
			this.coin16.Hide(false);
			rank16 = true;
		}
		else
		{ 
			this.shineList[15].Hide(true);
			this.coin16.Hide(true);
			rank16 = false;
		}
		if(Manager.Instance().rank17)
		{
			this.shineList[16].Hide(false);
			this.coin17.Hide(false);
			rank17 = true;
		}
		else
		{ 
			this.shineList[16].Hide(true);
			this.coin17.Hide(true);
			rank17 = false;
		}
		if(Manager.Instance().rank18)
		{
			this.shineList[17].Hide(false);
			this.coin18.Hide(false);
			rank18 = true;
		}
		else
		{ 
			this.shineList[17].Hide(true);
			this.coin18.Hide(true);
			rank18 = false;
		}
		if (Manager.Instance().rank19)
		{
			this.shineList[18].Hide(false);
			this.coin19.Hide(false);
			rank19 = true;
		}
		else
		{ 
			this.shineList[18].Hide(true);
			this.coin19.Hide(true);
			rank19 = false;
		}
		// Unlike ranks 1 to 19, rank20 changes no sprite here; it is read only by the rank20
		// branch in Start.
		if (Manager.Instance().rank20)
		{
			rank20 = true;
		}
		else
		{
			rank20 = false;
		}
	}

	/// <summary>
	/// Public entry point that just forwards to LaunchDashboard on the Manager singleton's
	/// openFeint member.
	/// </summary>
	public void LaunchOpenfeint()
	{
		Manager.Instance().openFeint.LaunchDashboard();
	}
}
