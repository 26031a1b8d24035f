/*
 * Holds the PlayerPrefs key names for saved progress, settings and timestamps, and wraps reading
 * and writing them. Array-valued keys are indexed by ninja, level, power, score slot or in-app
 * item, and each Save/Load pair for one kind of data shares a key list and an index. Missing keys
 * load as defaults: 0 for counts and unlocks, 1 for volumes, false for the tutorial flag, and a
 * fixed date for invite and share times. Awake keeps the first instance as the singleton and
 * destroys the GameObject of any later one.
 */
using UnityEngine;

public class KeyLibrary : MonoBehaviour
{
    private static KeyLibrary instance;
    private string disciplineKey = "DisciplineKey";
    /// <summary>
    /// Valid indices per list: ninjaKey 0–6, ninjaUsedKey 0–7, level, power, powerUsed and inApp
    /// 0–2, highScore and gamesPlayed 0–1. Any other index throws IndexOutOfRangeException from the
    /// array access.
    /// </summary>
    private string[] ninjaKey = new string[] { "NinjaKey0", "NinjaKey1", "NinjaKey2", "NinjaKey3", "NinjaKey4", "NinjaKey5", "NinjaKey6"};
    private string[] levelKey = new string[] { "LevelKey0", "LevelKey1", "LevelKey2" };
    private string[] powerKey = new string[] { "PowerKey0", "PowerKey1", "PowerKey2" };
    private string[] powerUsedKey = new string[] { "PowerUsedKey0", "PowerUsedKey1", "PowerUsedKey2" };
    private string[] ninjaUsedKey = new string[] { "NinjaUsedKey0", "NinjaUsedKey1", "NinjaUsedKey2", "NinjaUsedKey3", "NinjaUsedKey4", "NinjaUsedKey5", "NinjaUsedKey6", "NinjaUsedKey7" };
    private string[] highScoreKey = new string[] { "HighScoreKey0", "HighScoreKey1" };
    private string totalKillsKey = "TotalKillsKey";
    private string[] gamesPlayedKey = new string[] { "GamesPlayedKey0", "GamesPlayedKey1" };
    private string totalDisciplineKey = "TotalDisciplineKey";

    private string backgroundSoundKey = "BackgroundSoundKey";
    private string _SFXSoundKey = "SFXKey";

    private string lastSeason = "LastSeasonKey";

    private string tutorial = "TutorialCompletedKey";

    /// <summary>
    /// Six keys in the order year, month, day, hour, minute, second. The date save and load methods
    /// index them by that order.
    /// </summary>
    private string[] inviteDateKey = new string[] { "InivteYear", "InviteMonth", "InviteDay", "InviteHour", "InviteMinute", "InviteSecond" };
    private string[] shareDateKey = new string[] { "ShareYear", "ShareMonth", "ShareDay", "ShareHour", "ShareMinute", "ShareSecond" };

    private string[] inAppKey = new string[] { "InApp0", "InApp1", "InApp2" };

    //Getters
    public static KeyLibrary Instance
    {
        // Before any KeyLibrary has run Awake, this logs an error and returns null, so a caller
        // that uses the result gets a NullReferenceException after the log.
        get 
        {
            if (instance != null)
            {
                return instance;
            }
            else
            {
                Debug.LogError("Key Library Instance Null");
                return null;
            }
        }
    }

    public string DisciplineKey
    {
        get { return disciplineKey; }
    }
    public string NinjaKey(int index)
    {
        return ninjaKey[index];
    }
    public string LevelKey(int index)
    {
        return levelKey[index];
    }
    public string PowerKey(int index)
    {
        return powerKey[index];
    }
    public string PowerUsedKey(int index)
    {
        return powerUsedKey[index];
    }
    public string NinjaUsedKey(int index)
    {
        return ninjaUsedKey[index];
    }
    public string HighScoreKey(int index)
    {
        return highScoreKey[index];
    }
    public string TotalKillsKey
    {
        get { return totalKillsKey; }
    }
    public string GamesPlayedKey(int index)
    {
        return gamesPlayedKey[index];
    }
    public string TotalDisciplineKey
    {
        get { return totalDisciplineKey; }
    }
    public string BackgroundSoundKey
    {
        get { return backgroundSoundKey; }
    }
    public string SFXSoundKey
    {
        get { return _SFXSoundKey; }
    }
    public string LastSeason
    {
        get { return lastSeason; }
    }

    public string Tutorial
    {
        get { return tutorial;}
    }


    /// <summary>
    /// Returns the field's own array, not a copy, so changes made by a caller alter the key names
    /// used here.
    /// </summary>
    public string[] InviteDateKey
    {
        get { return inviteDateKey; }
    }
    public string[] ShareDateKey
    {
        get { return shareDateKey; }
    }

    public string[] InAppKey
    {
        get { return inAppKey; }
    }

    private void Awake()
    {
        // The first instance stays. A later one destroys its whole GameObject, including any other
        // components on it.
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
    }

    public void SaveDiscipline(int discipline)
    {
        PlayerPrefs.SetInt(disciplineKey, discipline);
    }
    public int LoadDiscipline()
    {
        return PlayerPrefs.GetInt(disciplineKey, 0);
    }

    /// <summary>
    /// Writes one key per element. An array longer than the key list throws after the earlier
    /// entries are written, and a shorter one leaves the later keys unchanged.
    /// </summary>
    public void SaveNinjasUnlocks(int[] ninjas)
    {
        for (int i = 0; i < ninjas.Length; i++)
        {
            PlayerPrefs.SetInt(NinjaKey(i), ninjas[i]);
        }
    }
    public int LoadNinjasUnlocks(int index)
    {
        return PlayerPrefs.GetInt(NinjaKey(index), 0);
    }

    public void SaveLevelUnlocks(int[] levels)
    {
        for (int i = 0; i < levels.Length; i++)
        {
            PlayerPrefs.SetInt(LevelKey(i), levels[i]);
        }
    }

    public int LoadLevelUnlocks(int index)
    {
        return PlayerPrefs.GetInt(LevelKey(index), 0);
    }

    public void SavePowerUnlocks(int[] powers)
    {
        for (int i = 0; i < powers.Length; i++)
        {
            PlayerPrefs.SetInt(PowerKey(i), powers[i]);
        }
    }

    public int LoadPowerUnlocks(int index)
    {
        return PlayerPrefs.GetInt(PowerKey(index), 0);
    }

    public void SaveNinjasUsed(int[] ninjasUsed)
    {
        for (int i = 0; i < ninjasUsed.Length; i++)
        {
            PlayerPrefs.SetInt(NinjaUsedKey(i), ninjasUsed[i]);
        }
    }

    /// <summary>
    /// Single-slot overload, so one ninja's value can change without rewriting the others.
    /// </summary>
    public void SaveNinjasUsed(int ninjaIndex, int value)
    {
        PlayerPrefs.SetInt(NinjaUsedKey(ninjaIndex), value);
    }


    public int LoadNinjasUsed(int index)
    {
        return PlayerPrefs.GetInt(NinjaUsedKey(index), 0);
    }

    public void SavePowersUsed(int[] powersUsed)
    {
        for (int i = 0; i < powersUsed.Length; i++)
        {
            PlayerPrefs.SetInt(PowerUsedKey(i), powersUsed[i]);
        }
    }

    public void SavePowersUsed(int powerIndex, int value)
    {
        PlayerPrefs.SetInt(PowerUsedKey(powerIndex), value);
    }


    public int LoadPowersUsed(int index)
    {
        return PlayerPrefs.GetInt(PowerUsedKey(index), 0);
    }

    /// <summary>
    /// Parameters here are score then level, while SaveGamesPlayed takes level then count.
    /// </summary>
    public void SaveHighScore(int highScore, int levelIndex)
    {
        PlayerPrefs.SetInt(HighScoreKey(levelIndex), highScore);
    }
    public int LoadHighScore(int levelIndex)
    {
        return PlayerPrefs.GetInt(HighScoreKey(levelIndex), 0);
    }

    public void SaveGamesPlayed(int levelIndex, int gamesPlayed)
    {
        PlayerPrefs.SetInt(GamesPlayedKey(levelIndex), gamesPlayed);
    }

    public int LoadGamesPlayed(int levelIndex)
    {
        return PlayerPrefs.GetInt(GamesPlayedKey(levelIndex), 0);
    }

    public void SaveTotalKills(int kills)
    {
        PlayerPrefs.SetInt(TotalKillsKey, kills);
    }

    public int LoadTotalKills()
    {
        return PlayerPrefs.GetInt(TotalKillsKey,0);
    }

    public void SaveTotalDiscipline(int totalDic)
    {
        PlayerPrefs.SetInt(TotalDisciplineKey, totalDic);
    }

    public int LoadTotalDiscipline()
    {
        return PlayerPrefs.GetInt(TotalDisciplineKey, 0);
    }

    public void SaveBackgroundVolume(float volume)
    {
        PlayerPrefs.SetFloat(BackgroundSoundKey, volume);
    }

    public float LoadBackgroundVolume()
    {
        // Loads as full volume 1 when nothing is saved; SFX volume uses the same default.
        return PlayerPrefs.GetFloat(BackgroundSoundKey, 1f);
    }

    public void SaveSFXVolume(float volume)
    {
        PlayerPrefs.SetFloat(SFXSoundKey, volume);
    }

    public float LoadSFXVolume()
    {
        return PlayerPrefs.GetFloat(SFXSoundKey, 1f);
    }

    public void SaveLastSeason(int seasonIndex)
    {
        PlayerPrefs.SetInt(LastSeason, seasonIndex);
    }

    public int LoadLastSeason()
    {
        return PlayerPrefs.GetInt(LastSeason, 0);
    }

    public void SaveTutorialComplete()
    {
        // Stored as the string "True", which LoadTutorialComplete parses back.
        PlayerPrefs.SetString(Tutorial, bool.TrueString);
    }

    public bool LoadTutorialComplete()
    {
        // The FalseString default makes a fresh install return false. bool.Parse throws
        // FormatException if the key holds other text.
        return bool.Parse(PlayerPrefs.GetString(Tutorial, bool.FalseString));
    }

    public void SaveInviteDate(System.DateTime date)
    {
        // PlayerPrefs stores only ints, floats and strings, so the DateTime is split into six
        // ints. Milliseconds and Kind are dropped.
        int[] dateArray = new int[6];
        dateArray[0] = date.Year;
        dateArray[1] = date.Month;
        dateArray[2] = date.Day;
        dateArray[3] = date.Hour;
        dateArray[4] = date.Minute;
        dateArray[5] = date.Second;

        for (int i = 0; i < dateArray.Length; i++)
        {
            PlayerPrefs.SetInt(inviteDateKey[i], dateArray[i]);
        }
    }

    public System.DateTime LoadInviteDate()
    {
        
        int[] dateArray = new int[6];
        // With nothing saved this yields 1111-01-01 01:01:01. Saved parts must together form a
        // valid date, or the DateTime constructor throws ArgumentOutOfRangeException.
        dateArray[0] = PlayerPrefs.GetInt(inviteDateKey[0], 1111);
        dateArray[1] = PlayerPrefs.GetInt(inviteDateKey[1], 1);
        dateArray[2] = PlayerPrefs.GetInt(inviteDateKey[2], 1);
        dateArray[3] = PlayerPrefs.GetInt(inviteDateKey[3], 1);
        dateArray[4] = PlayerPrefs.GetInt(inviteDateKey[4], 1);
        dateArray[5] = PlayerPrefs.GetInt(inviteDateKey[5], 1);

        System.DateTime date = new System.DateTime(dateArray[0], dateArray[1], dateArray[2], dateArray[3], dateArray[4], dateArray[5]);

        return date;
    }

    public void SaveShareDate(System.DateTime date)
    {
        int[] dateArray = new int[6];
        dateArray[0] = date.Year;
        dateArray[1] = date.Month;
        dateArray[2] = date.Day;
        dateArray[3] = date.Hour;
        dateArray[4] = date.Minute;
        dateArray[5] = date.Second;

        for (int i = 0; i < dateArray.Length; i++)
        {
            PlayerPrefs.SetInt(shareDateKey[i], dateArray[i]);
        }
    }

    public System.DateTime LoadShareDate()
    {

        int[] dateArray = new int[6];
        // Same defaults and field order as LoadInviteDate, but reading the share key list.
        dateArray[0] = PlayerPrefs.GetInt(shareDateKey[0], 1111);
        dateArray[1] = PlayerPrefs.GetInt(shareDateKey[1], 1);
        dateArray[2] = PlayerPrefs.GetInt(shareDateKey[2], 1);
        dateArray[3] = PlayerPrefs.GetInt(shareDateKey[3], 1);
        dateArray[4] = PlayerPrefs.GetInt(shareDateKey[4], 1);
        dateArray[5] = PlayerPrefs.GetInt(shareDateKey[5], 1);

        System.DateTime date = new System.DateTime(dateArray[0], dateArray[1], dateArray[2], dateArray[3], dateArray[4], dateArray[5]);

        return date;
    }

    public void SaveInApp(int[] inApp)
    {
        for (int i = 0; i < inApp.Length; i++)
        {
            // InAppKey returns the same array as the inAppKey field, so this indexes the same
            // three keys.
            PlayerPrefs.SetInt(InAppKey[i], inApp[i]);
        }
    }

    public int LoadInApp(int index)
    {
        return PlayerPrefs.GetInt(InAppKey[index], 0);
    }
}
