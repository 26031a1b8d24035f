/*
 * Tracks one round's score, animates the on-screen score and high score, and turns score
 * milestones into extra power charges and discipline, the currency kept by Wrapper. Enemy code
 * calls AddScore or AddThiefScore. Each call adds points, flags a new high score and recomputes
 * discipline. Update eases the displayed number toward the real one and checks the power
 * milestones every frame. FixedUpdate refreshes the cached power counts and adds up game time, and
 * SaveHighScore and LevelComplete write results through KeyLibrary and Wrapper.
 */
using UnityEngine;

public class ScoreController : MonoBehaviour
{
    internal const int DISCIPLINE_BONUS = 150;
    int scoreMultiplier = 100;
    /// <summary>
    /// Multiplies each kill's points; it grows by one per kill and drops back to 1 once delay
    /// seconds pass with no kill.
    /// </summary>
    public int killMultiplier = 1;
    public float delay = 1.35f; // small delay before row multiplier is reset
    public float progress; // current progress towards row multipler reset

    string highScoreMessage = "HighScore:";
    string scoreMessage = "Score:";
    /// <summary>
    /// Score steps for free power charges: with 2500, a charge is due at 2500, 5000, 7500 and so
    /// on, counted by the matching progress field below, which starts at 1 so the first award needs
    /// one full step.
    /// </summary>
    public int timeWarpScore = 2500;
    public int explosiveScore = 5000;
    public int slashScore = 7500;
    int timeWarpProgress = 1;
    int explosiveProgress = 1;
    int slashProgress = 1;
    // Power count needed for watchout
    int[] powerCount = new int[3];
    int disciplineEarned = 1;
    int bonusDiscipline = 0;

    int highScore = 0; // player's high score
    int currentScore = 0; // current score
    int lastScore; // last score
    public tk2dTextMesh scoreMesh;
    public tk2dTextMesh highScoreMesh;
    bool newHighScore = false;

    internal float gameTime;
    internal bool trackTime = true;
    float updateTime = 0.25f;
    static ScoreController instance;

    public int HighScore
    {
        get
        {
            return highScore;
        }

        set
        {
            highScore = value;
        }
    }

    public int CurrentScore
    {
        get
        {
            return currentScore;
        }

        set
        {
            currentScore = value;
        }
    }

    public bool NewHighScore
    {
        get
        {
            return newHighScore;
        }

        set
        {
            newHighScore = value;
        }
    }

    internal int TimeWarpProgress
    {
        get
        {
            return timeWarpProgress;
        }

        set
        {
            timeWarpProgress = value;
        }
    }

    internal int ExplosiveProgress
    {
        get
        {
            return explosiveProgress;
        }

        set
        {
            explosiveProgress = value;
        }
    }

    internal int SlashProgress
    {
        get
        {
            return slashProgress;
        }

        set
        {
            slashProgress = value;
        }
    }

    internal int DisciplineEarned
    {
        get
        {
            return disciplineEarned;
        }

        set
        {
            disciplineEarned = value;
        }
    }

    /// <summary>
    /// instance is set in Start, so reading this before this component's Start has run logs an
    /// error and returns null.
    /// </summary>
    public static ScoreController Instance 
    {
        get 
        {
            if(instance == null) 
            {
                Debug.LogError("Score Controller is Null");
                return null;
            }
            return instance;
        }
    }

    void Start()
    {
        instance = this;
        highScore = KeyLibrary.Instance.LoadHighScore(Wrapper.Instance.CurrentGameMode); // loads saved high score
        currentScore = 0; // this round's score
        scoreMesh.text = scoreMessage + currentScore;
        scoreMesh.Commit();

        highScoreMesh.text = highScoreMessage + highScore;
        highScoreMesh.Commit();
        progress = delay; // assign progress at start-up so that the first killMultipler set is "1"
        newHighScore = false;

        UpdatePowerCount();
    }

    void Update()
    {
        bool awarded = false;
        int force = 100;
        progress += Time.deltaTime;
		if (progress >= delay) killMultiplier = 1;


        // Integer division gives how many steps the score has passed; if one jump passes several,
        // the counter rises by one per frame, so one charge is awarded each frame until it catches
        // up.
        int progressToWarp = currentScore / timeWarpScore;
        if (progressToWarp >= timeWarpProgress)
        {
            timeWarpProgress++;

            // A charge is awarded only while the combined count plus one stays below MAX_POWERS;
            // with 21, a count of 19 still gets one and 20 does not, though the counter advances
            // either way.
            if (powerCount[0] + 1 < Wrapper.MAX_POWERS)
            {
                SpecialEffectsManager.Instance.ScoreUnlockedPowers[0]++;
                awarded = true;
            }
            force = 0;
        }

        int progressToExplo = currentScore / explosiveScore;
        if (progressToExplo >= explosiveProgress)
        {
            explosiveProgress++;

            if (powerCount[1] + 1 < Wrapper.MAX_POWERS)
            {
                SpecialEffectsManager.Instance.ScoreUnlockedPowers[1]++;
                awarded = true;
            }
            force = 1;
        }

        int progressToSlash = currentScore / slashScore;
        if (progressToSlash >= slashProgress)
        {
            slashProgress++;

            if (powerCount[2] + 1 < Wrapper.MAX_POWERS)
            {
                SpecialEffectsManager.Instance.ScoreUnlockedPowers[2]++;
                awarded = true;
            }
            force = 2;
        }

        // force ends as the index of the last milestone crossed this frame, in warp, explosive,
        // slash order, even if that power was capped, and is passed to ChangeColor.
        if (awarded)
        {
            ShowHidePowers hide = (ShowHidePowers)FindObjectOfType(typeof(ShowHidePowers));
            if (hide != null) hide.ChangeColor(force);
        }

        if (lastScore != currentScore)
        {
            // Moves the displayed value 5% of the gap per frame, rounded up: from 0 toward 1000 it
            // shows 50, then 98, and so on.
            lastScore = Mathf.CeilToInt(Mathf.Lerp(lastScore, currentScore, 0.05f));
            UpdateScoreMesh(lastScore);
            if (newHighScore)
                UpdateHighScoreMesh(lastScore);

        }
    }

    void FixedUpdate()
    {
        // Inside FixedUpdate Unity reports the fixed step here, so power counts refresh about
        // every 0.25 seconds of game time.
        updateTime -= Time.deltaTime;
        if (updateTime < 0)
        {
            updateTime = 0.25f;
            UpdatePowerCount();
        }

        if (trackTime)
        {
            gameTime += Time.deltaTime;
        }
    }

    public void AddScore(int healthValue)   //Call from the enemy controller when killed
    {
        // Points use the multiplier before this kill's increment, so the first kill in a streak
        // counts once, the second twice, and so on; for example health 2, multiplier 100 and
        // streak 3 give 600.
        currentScore += CalculateScore(healthValue);     // calculates the score for the ninjas killed
        progress = 0;   // resets the progress variable
        killMultiplier++;  // increments the kills made this round
        CheckHighScore();
        CalculateDisciplineEarned();

        Wrapper.Instance.totalKills++;
    }


    /// <summary>
    /// Adds a flat amount with no multiplier and leaves the kill streak untouched, though it still
    /// counts as a kill.
    /// </summary>
    public void AddThiefScore(int value)
    {
        currentScore += value;
        CheckHighScore();
        CalculateDisciplineEarned();

        Wrapper.Instance.totalKills++;
    }

    public void UpdateScoreMesh(int score)         // Updates the text mesh     
    {
        scoreMesh.text = scoreMessage + score;
        scoreMesh.Commit();         
    }

    /// <summary>
    /// value is the animated display value; while it has not passed the real score, highScore takes
    /// the full current score and the text shows the animated one.
    /// </summary>
    public void UpdateHighScoreMesh(int value)    //updates the High score mesh
    {
        if (currentScore >= value)
        {
            highScore = currentScore;
            highScoreMesh.text = highScoreMessage + value;
            highScoreMesh.Commit();
        }
    }

    public void CheckHighScore()
    {
        if (currentScore >= highScore)    // if there is a new highscore, change the scoremesh bool so it updates
        {
            newHighScore = true;
        }
    }

    public void SaveHighScore()     // save's the player's high score if new high score
    {
        Debug.Log("Save high score called");

        // highScore is raised by UpdateHighScoreMesh during Update, not by CheckHighScore.
        if (newHighScore == true)     // if there is a new high score, save it
        {
            KeyLibrary.Instance.SaveHighScore(highScore, Wrapper.Instance.CurrentGameMode);
            Wrapper.Instance.highScore[Wrapper.Instance.CurrentGameMode] = highScore;
        }
    }

    public void LevelComplete()
    {
        Wrapper.Instance.AddDiscipline(DisciplineEarned);  // saves the score the player earned in discipline
        KeyLibrary.Instance.SaveNinjasUsed(Wrapper.Instance.ninjasUsed);
        KeyLibrary.Instance.SaveTotalKills(Wrapper.Instance.totalKills);
        int total = ++Wrapper.Instance.gamesPlayed[Wrapper.Instance.CurrentGameMode];
        KeyLibrary.Instance.SaveGamesPlayed(Wrapper.Instance.CurrentGameMode, total);
    }

    public void CalculateDisciplineEarned()
    {

        // For example, 2500 points give 2; in LastStand 2 * 0.66 = 1.32 truncates to 1; under 1000
        // points the 0 is raised to 1 before bonuses are added.
        int earn = CurrentScore / 1000;

        if (Wrapper.Instance.CurrentGameMode == (int)GameMode.LastStand)
        {
            earn = (int)(earn * 0.66f);
        }

        if (earn == 0)
        {
            earn = 1;
        }

        disciplineEarned = earn + bonusDiscipline;
    }

    public int CalculateScore(int healthValue)
    {
        return healthValue * scoreMultiplier * killMultiplier;
    }

    void UpdatePowerCount()
    {
        for (int i = 0; i < powerCount.Length; ++i )
        {
            // Counts charges bought in the store plus those won by score, per power index.
            powerCount[i] = Wrapper.Instance.unlockedPowers[i] + SpecialEffectsManager.Instance.ScoreUnlockedPowers[i];
        }
    }

    public void AddBonusDiscipline()
    {
        // Added to both so the bonus shows at once and survives the next recalculation.
        bonusDiscipline += DISCIPLINE_BONUS;
        DisciplineEarned += DISCIPLINE_BONUS;
    }
}
