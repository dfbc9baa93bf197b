/*
 * Drives the end-of-round panel. SetUp, called when the panel opens, picks the mode label and the
 * stored best score from Manager's game and map type, submits that best and the lifetime kill
 * total to leaderboards, and loads this round's score and kills. PrivateUpdate, run each frame by
 * the manager, counts the shown score up toward the real score with a ticking sound, shows the
 * best-score popup once the count reaches the best, drives the rank-up text and slides the
 * collections panel. SkipCountUp, the collections buttons, Reset and MenuButtonPressed only change
 * the flags and values that PrivateUpdate reads.
 */
using UnityEngine;

public class EndScreenController : MonoBehaviour {

    public SpriteText scoreText;
    public SpriteText highScoreText;
    public SpriteText gameTypeText;
    public SpriteText highscorePopup;
    public SpriteText killCountText;
    public SpriteText currentKillText;
    public GameObject collectionsScreen;
    public GameObject replayButton;
    public GameObject openFeintButton;
    public GameObject menuButton;
    public AudioSource rankUpSound;

    /// <summary>
    /// Gates the best-score popup in PrivateUpdate; SetUp and Reset clear it.
    /// </summary>
    bool highscoreShown = false;

    /// <summary>
    /// Score as currently displayed, kept as a float so per-frame increments add up; it snaps to
    /// score once counting ends.
    /// </summary>
    float currentScoreCount = 0;
    int score = 0;
    int highscore = 0;
    /// <summary>
    /// scoreSoundTimer is the tick interval and currentScoreSoundTime counts down to the next tick;
    /// SetUp starts both at 0.1 seconds.
    /// </summary>
    float scoreSoundTimer;
    float currentScoreSoundTime;
    AudioSource sound;
    int gameType;
    int totalZombieKills;
    int currentZombieKills;

    bool didRankUp = false;
    public SpriteText rankUpText;
    rankUpTextController rankController;

    /// <summary>
    /// Set by the collections buttons and cleared by PrivateUpdate once the panel reaches its
    /// resting position.
    /// </summary>
    bool doMoveCollectionsOnscreen = false;
    bool doMoveCollectionsOffscreen = false;

    Vector3 collectionsScreenPos;
    Vector3 collectionsOffscreenPos;
    public GameObject loadingScreen;
    /// <summary>
    /// While true, PrivateUpdate advances the count; SkipCountUp clears it so the final score shows
    /// at once.
    /// </summary>
    bool doCountUp = false;

    // Use this for initialization
    void Start () {
        // Cached here because SetUp and PrivateUpdate call into it, so this must have run before
        // SetUp.
        rankController = rankUpText.GetComponent<rankUpTextController>();
        // Resting positions that the slides in PrivateUpdate snap to: x 805 on screen, x 2000 off
        // screen.
        collectionsScreenPos = new Vector3(805, 0, -65);
        collectionsOffscreenPos = new Vector3(2000, 0, -65);
    }

    //Called by manager when panel is activated
    public void SetUp()
    {
        // Clears whatever a previous showing left behind, matching the first steps of Reset.
        doCountUp = true;
        rankUpText.Hide(true);
        highscoreShown = false;
        highscorePopup.Hide(true);
        doMoveCollectionsOnscreen = false;
        doMoveCollectionsOffscreen = false;

        // Each mode and map pair reads its own stored best and submits it to its own leaderboard;
        // any map type other than straight line gets the INSIDE entry. A game type not listed
        // keeps the label and highscore from the previous call.
        switch (Manager.Instance().GetGameType())
        {
            case Manager.CORE_DEFAULT: //Survival
                gameTypeText.Text = "SURVIVAL";
                highscore = Manager.Instance().survivalHighScore;

                Manager.Instance().openFeint.SubmitHighScore(highscore, "", Manager.Instance().survivalLeaderboardIDString, false);
                break;

            case Manager.CORE_ADVANCED: //Freakout
                if (Manager.Instance().GetMapType() == GameManager.MAP_TYPE.MAP_STRAIGHT_LINE)
                {
                    gameTypeText.Text = "FREAKOUT!: OUTSIDE";
                    highscore = Manager.Instance().outsideHighscore;
                    Manager.Instance().openFeint.SubmitHighScore(highscore, "", Manager.Instance().outsideFreakoutLeaderboardIDString, false);
                }
                else

                {
                    gameTypeText.Text = "FREAKOUT!: INSIDE";
                    highscore = Manager.Instance().insideHighscore;
                    Manager.Instance().openFeint.SubmitHighScore(highscore, "", Manager.Instance().insideFreakoutLeaderboardIDString, false);

                }
                break;

            case Manager.CORE_GNOMEFIELD:
                if (Manager.Instance().GetMapType() == GameManager.MAP_TYPE.MAP_STRAIGHT_LINE)
                {
                    gameTypeText.Text = "OH GNOME!: OUTSIDE";
                    highscore = Manager.Instance().gnomefieldOutsideHighscore;
                    Manager.Instance().openFeint.SubmitHighScore(highscore, "", Manager.Instance().outsideGnomefieldLeaderboardIDString, false);
                }
                else
                {
                    gameTypeText.Text = "OH GNOME!: INSIDE";
                    highscore = Manager.Instance().gnomefieldInsideHighscore;
                    Manager.Instance().openFeint.SubmitHighScore(highscore, "", Manager.Instance().insideGnomefieldLeaderboardIDString, false);
                }
                break;

            case Manager.CORE_LICH_MASTER:
                if (Manager.Instance().GetMapType() == GameManager.MAP_TYPE.MAP_STRAIGHT_LINE)
                {
                    gameTypeText.Text = "LIFE HACKER: OUTSIDE";
                    highscore = Manager.Instance().licheMasterOutsideHighscore;
                    Manager.Instance().openFeint.SubmitHighScore(highscore, "", Manager.Instance().outsideLicheMasterLeaderboardIDString, false);
                }
                else
                {
                    gameTypeText.Text = "LIFE HACKER: INSIDE";
                    highscore = Manager.Instance().licheMasterInsideHighscore;
                    Manager.Instance().openFeint.SubmitHighScore(highscore, "", Manager.Instance().insideLicheMasterLeaderboardIDString, false);
                }

                break;

        }


        Debug.Log("highscore " + highscore);
        highScoreText.Text = "B E S T : " + highscore;
        currentScoreCount = 0;

        score = Manager.Instance().score;
        // Only a score above 9000 unlocks this; exactly 9000 does not.
        if(score > 9000)
        {
            Manager.Instance().UnlockOver9000();
        }

        totalZombieKills = Manager.Instance().GetTotalZombieKills();
        currentZombieKills = Manager.Instance().GetCurrentZombieKills();
        killCountText.Text = "TOTAL ZOMBIES JUICED " + totalZombieKills;
        // The lifetime kill total is submitted to its own leaderboard each time the panel is set
        // up.
        Manager.Instance().openFeint.SubmitHighScore(totalZombieKills, "", Manager.Instance().totalJuicedLeaderboardIDString, true);
        currentKillText.Text =  "ZOMBIES JUICED THIS ROUND " + currentZombieKills;


        // With both at 0.1, the first tick plays 0.1 seconds into the count and then one every 0.1
        // seconds.
        scoreSoundTimer = currentScoreSoundTime = 0.1f;
        sound = GetComponent<AudioSource>();
        gameType = Manager.Instance().GetGameType();

        // The flag is cleared on Manager right after it is read, so the activation and sound
        // happen once per rank-up, while the local copy keeps PrivateUpdate driving the text.
        didRankUp = Manager.Instance().GetDidRankUp();
        if( didRankUp)
        {
           rankController.Activate();
           Manager.Instance().ResetDidRankUp();
           rankUpSound.Play();
        }
       
    }

    //Updated by manger
    public void PrivateUpdate()
    {

        // Counts at 500 points per second in every mode, so a score of 1500 takes three seconds. A
        // last frame that overshoots score is shown once, then the else branch pins it next frame.
        if (currentScoreCount < score && doCountUp)
        {
            currentScoreSoundTime -= Time.deltaTime;
            if(currentScoreSoundTime <= 0)
            {
                currentScoreSoundTime = scoreSoundTimer;
                
                sound.Play();
            }
            
            if (gameType == Manager.CORE_DEFAULT)
            {
                currentScoreCount += Time.deltaTime * 500;
                
            }
            else
            {
                currentScoreCount += Time.deltaTime * 500;
            }

            scoreText.Text = "S C O R E : " + (int)currentScoreCount;
        }
        else
        {
            // Once counting ends or is skipped, the display is pinned to the exact score.
            currentScoreCount = score;
            scoreText.Text = "S C O R E : " + (int)currentScoreCount;
        }

        // Tests the counted value, so the popup appears as the count passes the stored best; with
        // a best of 0 it shows on the first frame.
        if(currentScoreCount >= highscore && !highscoreShown)
        {
            highscorePopup.Hide(false);
        }

        if ( currentScoreCount == 0)
        {
            scoreText.Text = "S C O R E : " + (int)currentScoreCount;
        }

        if (didRankUp)
        {
            rankController.PrivateUpdate();
        }

       

        // Slides left at 6000 units per second until x drops below 805, then snaps to the resting
        // position; from x 2000 that is about 0.2 seconds.
        if (doMoveCollectionsOnscreen)
        {
            if (collectionsScreen.transform.position.x < 805)
            {
                collectionsScreen.transform.position = collectionsScreenPos;
                doMoveCollectionsOnscreen = false;
            }
            else
            {
                collectionsScreen.transform.Translate(Vector3.left * 6000 * Time.deltaTime);
            }

        }

        // Slides right faster, at 10000 units per second, and snaps to x 2000 once past it.
        if (doMoveCollectionsOffscreen)
        {
            if (collectionsScreen.transform.position.x > 2000)
            {
                collectionsScreen.transform.position = collectionsOffscreenPos;
                doMoveCollectionsOffscreen = false;
            }
            else
            {
                collectionsScreen.transform.Translate(Vector3.right * 10000 * Time.deltaTime);
            }

        }
    }

    public void SkipCountUp()
    {
        // PrivateUpdate then takes its else branch, so the full score shows on the next frame and
        // the popup test uses it.
        doCountUp = false;
        currentScoreCount = score;
    }

    public void CollectionsButtonPressed()
    {
        doMoveCollectionsOnscreen = true;
        // The coin display is refreshed each time, before the panel starts sliding in.
        collectionsScreen.GetComponentInChildren<CollectionsController>().SetUpCoins();
    }

    public void CollectionsReturnButtonPressed()
    {
        doMoveCollectionsOffscreen = true;
    }

    /// <summary>
    /// Repeats SetUp's flag clearing and returns both buttons to state 0, but reads nothing from
    /// Manager; scores and labels come only from SetUp.
    /// </summary>
    public void Reset()
    {
        doCountUp = true;
        rankUpText.Hide(true);
        highscoreShown = false;
        highscorePopup.Hide(true);
        doMoveCollectionsOnscreen = false;
        doMoveCollectionsOffscreen = false;

        openFeintButton.GetComponent<UIButton>().SetState(0);

        replayButton.GetComponent<UIButton>().SetState(0);

    }

    public void MenuButtonPressed()
    {
        // The score is cleared before leaving so the next round starts from zero.
        Manager.Instance().score = 0;

        // Moves the loading screen to local (0, 0, -60) before the menu scene load starts.
        loadingScreen.transform.localPosition = new Vector3(0,0, -60f);
        Application.LoadLevel("Main Menu");
    }

   public void FacebookButtonPressed()
    {

    }
}
