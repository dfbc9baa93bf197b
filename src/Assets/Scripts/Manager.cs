/*
 * A single shared object holds the player's progress, the settings for the next level and the
 * state of the level being played. Its constructor reads every saved value from PlayerPrefs and
 * works out the rank from the total kills. The setters, counters and unlocks change only memory,
 * and Save writes the persisted fields back and flushes them. Level settings, life, score, blood
 * level, the per-run kill count and the splash flag are never written, so they last only while the
 * program runs.
 */
using UnityEngine;

// Keeps the player's progress and the choices for the next level across scene loads
public class Manager
{
	#region MemberVariables
	
	//Game types
	public const int CORE_DEFAULT = 0;		//Survival
	public const int CORE_ADVANCED = 1;		//Freakout, 90 seconds
	public const int CORE_GNOMEFIELD = 2;	//Oh Gnome!
	public const int CORE_LICH_MASTER = 3;	//Life Hacker
	
	private static Manager instance;
	
	//Kills to pass for ranks 2 to 20, rank 1 is always held
	private static readonly int[] rankKills = { 1, 200, 500, 1000, 1500, 5000, 10000, 20000, 40000, 60000,
		80000, 100000, 200000, 300000, 400000, 500000, 750000, 1000000, 2000000 };
	
	//Next level
	private int gameType = CORE_DEFAULT;
	private int mapType = 0;
	/// <summary>
	/// Starts at 1, the value SetSceneAsUrban gives; only the three SetSceneAs methods change it,
	/// so it stays within 1 to 3.
	/// </summary>
	private int scene = 1;
	/// <summary>
	/// Loaded in the constructor with a default of 1 when nothing is saved.
	/// </summary>
	private int weaponHUD;
	
	//Current level
	public int life;
	public int score;
	public bool gamePaused;
	/// <summary>
	/// Read and written only through GetBloodLevel and SetBloodLevel, and never persisted.
	/// </summary>
	private float bloodLevel;
	
	//High scores
	public int survivalHighScore;
	public int outsideHighscore;
	public int insideHighscore;
	public int gnomefieldOutsideHighscore;
	public int gnomefieldInsideHighscore;
	public int licheMasterOutsideHighscore;
	public int licheMasterInsideHighscore;
	
	//Leaderboards
	public OpenFeint openFeint = new OpenFeint();
	public string survivalLeaderboardIDString = "zombiejuice.survival";
	public string outsideFreakoutLeaderboardIDString = "zombiejuice.freakout.outside";
	public string insideFreakoutLeaderboardIDString = "zombiejuice.freakout.inside";
	public string outsideGnomefieldLeaderboardIDString = "zombiejuice.ohgnome.outside";
	public string insideGnomefieldLeaderboardIDString = "zombiejuice.ohgnome.inside";
	public string outsideLicheMasterLeaderboardIDString = "zombiejuice.lifehacker.outside";
	public string insideLicheMasterLeaderboardIDString = "zombiejuice.lifehacker.inside";
	public string totalJuicedLeaderboardIDString = "zombiejuice.totaljuiced";
	
	//Kills and ranks
	private int totalZombieKills;
	/// <summary>
	/// Counts kills since the last ResetCurrentZombieKills; not saved, so it is 0 on each launch.
	/// </summary>
	private int currentZombieKills;
	/// <summary>
	/// Between 1 and 20; derived by SetRanks and never stored.
	/// </summary>
	private int rank;
	/// <summary>
	/// Set by AddToTotalZombieKills when the rank rises and held until ResetDidRankUp, so a reader
	/// checking later still sees the rise.
	/// </summary>
	private bool didRankUp;
	/// <summary>
	/// Cumulative: each rankN is true when the rank is N or more, so a player at rank 4 has rank1
	/// to rank4 set.
	/// </summary>
	public bool rank1;
	public bool rank2;
	public bool rank3;
	public bool rank4;
	public bool rank5;
	public bool rank6;
	public bool rank7;
	public bool rank8;
	public bool rank9;
	public bool rank10;
	public bool rank11;
	public bool rank12;
	public bool rank13;
	public bool rank14;
	public bool rank15;
	public bool rank16;
	public bool rank17;
	public bool rank18;
	public bool rank19;
	public bool rank20;
	
	//Stats
	private int studentsKilled;
	private int granniesKilled;
	private int catsKilled;
	private int currentFatKills;
	private int currentDoggyKills;
	private int survivalGamesPlayed;
	private int freakoutGamesPlayed;
	
	//Unlocks
	private bool freakoutWithoutDamage;
	private bool ninetySecondsOutside;
	private bool ninetySecondsInside;
	private bool survivalFor3Minutes;
	private bool kill100WithGnome;
	private bool kill100WithGun;
	private bool kill200WithMower;
	private bool kill100WithGas;
	private bool over9000;
	private bool siikDad;
	
	//For this run only, so that coming back from a level skips the splash
	private bool splashScreenSeen;
	
	//Set only by the billing's answer
	private bool isUpdateOnePurchased;
	
	#endregion
	
	#region MemberFunctions
	/// <summary>
	/// Builds the one instance on the first call, which also loads every saved value; being static,
	/// it outlives scene loads, and later calls get the same object.
	/// </summary>
	public static Manager Instance()
	{
		if(instance == null)
		{
			instance = new Manager();
		}
		return instance;
	}
	
	/// <summary>
	/// Private, so Instance is the only way to get one. A missing key falls back to its default: 1
	/// for weaponHUD, 0 for scores and counts, false for flags.
	/// </summary>
	private Manager()
	{
		weaponHUD = PlayerPrefs.GetInt("weaponHUD", 1);
		
		survivalHighScore = PlayerPrefs.GetInt("survivalHighScore", 0);
		outsideHighscore = PlayerPrefs.GetInt("outsideHighscore", 0);
		insideHighscore = PlayerPrefs.GetInt("insideHighscore", 0);
		gnomefieldOutsideHighscore = PlayerPrefs.GetInt("gnomefieldOutsideHighscore", 0);
		gnomefieldInsideHighscore = PlayerPrefs.GetInt("gnomefieldInsideHighscore", 0);
		licheMasterOutsideHighscore = PlayerPrefs.GetInt("licheMasterOutsideHighscore", 0);
		licheMasterInsideHighscore = PlayerPrefs.GetInt("licheMasterInsideHighscore", 0);
		
		totalZombieKills = PlayerPrefs.GetInt("totalZombieKills", 0);
		// Must come after totalZombieKills is read, or the ranks would be worked out from 0.
		// didRankUp is left false, so loading a save does not report a rank-up.
		SetRanks();
		
		studentsKilled = PlayerPrefs.GetInt("studentsKilled", 0);
		granniesKilled = PlayerPrefs.GetInt("granniesKilled", 0);
		catsKilled = PlayerPrefs.GetInt("catsKilled", 0);
		currentFatKills = PlayerPrefs.GetInt("currentFatKills", 0);
		currentDoggyKills = PlayerPrefs.GetInt("currentDoggyKills", 0);
		survivalGamesPlayed = PlayerPrefs.GetInt("survivalGamesPlayed", 0);
		freakoutGamesPlayed = PlayerPrefs.GetInt("freakoutGamesPlayed", 0);
		
		freakoutWithoutDamage = GetBool("freakoutWithoutDamage");
		ninetySecondsOutside = GetBool("ninetySecondsOutside");
		ninetySecondsInside = GetBool("ninetySecondsInside");
		survivalFor3Minutes = GetBool("survivalFor3Minutes");
		kill100WithGnome = GetBool("kill100WithGnome");
		kill100WithGun = GetBool("kill100WithGun");
		kill200WithMower = GetBool("kill200WithMower");
		kill100WithGas = GetBool("kill100WithGas");
		over9000 = GetBool("over9000");
		siikDad = GetBool("siikDad");
		
		isUpdateOnePurchased = GetBool("isUpdateOnePurchased");
	}
	
	/// <summary>
	/// Writes every persisted field and then flushes; any change made after the last call is not in
	/// PlayerPrefs until this runs again.
	/// </summary>
	public void Save()
	{
		PlayerPrefs.SetInt("weaponHUD", weaponHUD);
		
		PlayerPrefs.SetInt("survivalHighScore", survivalHighScore);
		PlayerPrefs.SetInt("outsideHighscore", outsideHighscore);
		PlayerPrefs.SetInt("insideHighscore", insideHighscore);
		PlayerPrefs.SetInt("gnomefieldOutsideHighscore", gnomefieldOutsideHighscore);
		PlayerPrefs.SetInt("gnomefieldInsideHighscore", gnomefieldInsideHighscore);
		PlayerPrefs.SetInt("licheMasterOutsideHighscore", licheMasterOutsideHighscore);
		PlayerPrefs.SetInt("licheMasterInsideHighscore", licheMasterInsideHighscore);
		
		// Only the total is written; the rank is rebuilt from it on the next load.
		PlayerPrefs.SetInt("totalZombieKills", totalZombieKills);
		
		PlayerPrefs.SetInt("studentsKilled", studentsKilled);
		PlayerPrefs.SetInt("granniesKilled", granniesKilled);
		PlayerPrefs.SetInt("catsKilled", catsKilled);
		PlayerPrefs.SetInt("currentFatKills", currentFatKills);
		PlayerPrefs.SetInt("currentDoggyKills", currentDoggyKills);
		PlayerPrefs.SetInt("survivalGamesPlayed", survivalGamesPlayed);
		PlayerPrefs.SetInt("freakoutGamesPlayed", freakoutGamesPlayed);
		
		SetBool("freakoutWithoutDamage", freakoutWithoutDamage);
		SetBool("ninetySecondsOutside", ninetySecondsOutside);
		SetBool("ninetySecondsInside", ninetySecondsInside);
		SetBool("survivalFor3Minutes", survivalFor3Minutes);
		SetBool("kill100WithGnome", kill100WithGnome);
		SetBool("kill100WithGun", kill100WithGun);
		SetBool("kill200WithMower", kill200WithMower);
		SetBool("kill100WithGas", kill100WithGas);
		SetBool("over9000", over9000);
		SetBool("siikDad", siikDad);
		
		SetBool("isUpdateOnePurchased", isUpdateOnePurchased);
		
		// Writes the values to storage now rather than waiting for the application to quit.
		PlayerPrefs.Save();
	}
	
	static bool GetBool(string key)
	{
		// Any stored value other than 1, including a missing key, reads as false.
		return PlayerPrefs.GetInt(key, 0) == 1;
	}
	
	static void SetBool(string key, bool value)
	{
		// Flags are kept as 1 or 0 because PlayerPrefs has no bool type.
		PlayerPrefs.SetInt(key, value ? 1 : 0);
	}
	
	//Called by the level when it starts
	public void Setup(int level)
	{
		//Full life on every level; score and blood were carried or reset by the level just before
		life = 99;
		// The flag is public, and this class only sets it, so the level stays paused until some
		// caller sets it back to false.
		gamePaused = true;
	}
	
	//Sets the rank flags from the total kills
	void SetRanks()
	{
		rank = 1;
		// Climbs while the total is strictly above the threshold for the next rank; rank < 20
		// stops the index at rankKills[18]. Example: 600 kills passes 1, 200 and 500 but not 1000,
		// giving rank 4; exactly 200 kills gives rank 2, since 200 is not above 200; 0 or 1 kill
		// gives rank 1.
		while(rank < 20 && totalZombieKills > rankKills[rank - 1])
		{
			rank++;
		}
		
		rank1 = true;
		rank2 = rank >= 2;
		rank3 = rank >= 3;
		rank4 = rank >= 4;
		rank5 = rank >= 5;
		rank6 = rank >= 6;
		rank7 = rank >= 7;
		rank8 = rank >= 8;
		rank9 = rank >= 9;
		rank10 = rank >= 10;
		rank11 = rank >= 11;
		rank12 = rank >= 12;
		rank13 = rank >= 13;
		rank14 = rank >= 14;
		rank15 = rank >= 15;
		rank16 = rank >= 16;
		rank17 = rank >= 17;
		rank18 = rank >= 18;
		rank19 = rank >= 19;
		rank20 = rank >= 20;
	}
	#endregion
	
	#region NextLevel
	public int GetGameType()
	{
		return gameType;
	}
	
	/// <summary>
	/// Takes any int unchecked; the CORE_ constants are the values named in this class.
	/// </summary>
	public void SetGameType(int a_gameType)
	{
		gameType = a_gameType;
	}
	
	public int GetMapType()
	{
		return mapType;
	}
	
	public void SetMapType(int a_mapType)
	{
		mapType = a_mapType;
	}
	
	public int GetScene()
	{
		return scene;
	}
	
	public void SetSceneAsUrban()
	{
		scene = 1;
	}
	
	public void SetSceneAsShopping()
	{
		scene = 2;
	}
	
	public void SetSceneAsGraveyard()
	{
		scene = 3;
	}
	
	public int GetWeaponHUD()
	{
		return weaponHUD;
	}
	
	public void SetWeaponHUD(int a_weaponHUD)
	{
		weaponHUD = a_weaponHUD;
	}
	
	public float GetBloodLevel()
	{
		return bloodLevel;
	}
	
	public void SetBloodLevel(float a_bloodLevel)
	{
		bloodLevel = a_bloodLevel;
	}
	#endregion
	
	#region Kills
	public int GetTotalZombieKills()
	{
		return totalZombieKills;
	}
	
	public int GetCurrentZombieKills()
	{
		return currentZombieKills;
	}
	
	/// <summary>
	/// Clears only the per-run count; the total and the rank stay.
	/// </summary>
	public void ResetCurrentZombieKills()
	{
		currentZombieKills = 0;
	}
	
	/// <summary>
	/// Adds to both the saved total and the per-run count, then recomputes the ranks and compares
	/// them with the rank before. Example: from 990 (rank 4), adding 20 gives 1010, which is above
	/// 1000, so the rank becomes 5 and didRankUp is set. A negative count that lowers the rank
	/// leaves didRankUp as it was.
	/// </summary>
	public void AddToTotalZombieKills(int kills)
	{
		totalZombieKills += kills;
		currentZombieKills += kills;
		
		int oldRank = rank;
		SetRanks();
		if(rank > oldRank)
		{
			didRankUp = true;
		}
	}
	
	public bool GetDidRankUp()
	{
		return didRankUp;
	}
	
	/// <summary>
	/// Until this is called, GetDidRankUp keeps returning true however often it is read.
	/// </summary>
	public void ResetDidRankUp()
	{
		didRankUp = false;
	}
	
	public void AddToStudentsKilled(int kills)
	{
		studentsKilled += kills;
	}
	
	public void AddToGranniesKilled(int kills)
	{
		granniesKilled += kills;
	}
	
	public void AddToCatsKilled(int kills)
	{
		catsKilled += kills;
	}
	
	/// <summary>
	/// Replaces the stored count rather than adding to it, unlike the AddTo methods; Save persists
	/// it.
	/// </summary>
	public void SetCurrentFatKills(int kills)
	{
		currentFatKills = kills;
	}
	
	public void SetCurrentDoggyKills(int kills)
	{
		currentDoggyKills = kills;
	}
	
	public void AddToSurvivalGamesPlayed()
	{
		survivalGamesPlayed++;
	}
	
	public void AddToFreakoutGamesPlayed()
	{
		freakoutGamesPlayed++;
	}
	#endregion
	
	#region Unlocks
	/// <summary>
	/// Each Unlock method only sets its flag to true; no method here clears one, and the change
	/// reaches storage only on the next Save.
	/// </summary>
	public void UnlockFreakoutWithoutDamage()
	{
		freakoutWithoutDamage = true;
	}
	
	public void Unlock90SecondsOutside()
	{
		ninetySecondsOutside = true;
	}
	
	public void Unlock90SecondsInside()
	{
		ninetySecondsInside = true;
	}
	
	public void UnlockSurvivalFor3Minutes()
	{
		survivalFor3Minutes = true;
	}
	
	public void UnlockKill100WithGnome()
	{
		kill100WithGnome = true;
	}
	
	public void UnlockKill100WithGun()
	{
		kill100WithGun = true;
	}
	
	public void UnlockKill200WithMower()
	{
		kill200WithMower = true;
	}
	
	public void UnlockKill100WithGas()
	{
		kill100WithGas = true;
	}
	
	public void UnlockOver9000()
	{
		over9000 = true;
	}
	
	public void UnlockSiikDad()
	{
		siikDad = true;
	}
	#endregion
	
	#region Menu
	public bool GetSplashScreenSeen()
	{
		return splashScreenSeen;
	}
	
	/// <summary>
	/// Not saved, so a fresh launch starts with it false.
	/// </summary>
	public void SetSplashScreenSeen(bool seen)
	{
		splashScreenSeen = seen;
	}
	
	public bool GetIsUpdateOnePurchased()
	{
		return isUpdateOnePurchased;
	}
	
	//Called by the billing listener on a successful purchase or restore
	public void SetIsUpdateOnePurchased()
	{
		// Sets the flag in memory only; it survives a restart only once Save has written it.
		isUpdateOnePurchased = true;
	}
	#endregion
}
