/*
 * Holds the player's lasting state across scenes: discipline currency, unlocks, usage counts,
 * per-mode high scores and games played, share and invite timers, and in-app purchase counts.
 * Awake keeps one instance alive, hooks the Unibiller purchase events and fills default arrays,
 * which Load then overwrites from KeyLibrary. PurchaseContent sorts a content ID into ninja, power
 * or level by its numeric range, marks or adds the unlock, saves it and charges discipline.
 * Completed in-app purchases add discipline through onPurchased.
 */
using UnityEngine;
using System;

public class Wrapper : MonoBehaviour
{
    public const int NINJA_TOTAL = 8;
    public const int POWER_TOTAL = 3;
    public const int LEVEL_TOTAL = 3;

    /// <summary>
    /// Cap on charges per power; store purchases and score awards both stay below it.
    /// </summary>
    public const int MAX_POWERS = 21;

	int currentLevel;
    public int currentGameMode = 0;
    protected int discipline = 0;
    static Wrapper instance;

    internal int[] unlockedNinjas;
    internal int[] unlockedLevels;
    internal int[] unlockedPowers;

    internal int[] ninjasUsed;
    internal int[] powersUsed;

    internal int[] highScore;
    internal int[] gamesPlayed;

    internal int totalKills;
    internal int totalDiscipline;

    int[] transactions = new int[3];

    bool tutorialCompleted;

    /// <summary>
    /// Defaults far in the past so the first share or invite check passes until Load supplies a
    /// saved date.
    /// </summary>
    internal System.DateTime nextShareDay = new System.DateTime(1111, 1, 1, 1, 1, 1);
    internal System.DateTime nextInviteDay = new System.DateTime(1111, 1, 1, 1, 1, 1);

    internal enum InternetConnection { Connected, Disconnected }
    /// <summary>
    /// Defaults to Connected, the first member, so CheckInternetConnection returns true until
    /// something assigns Disconnected.
    /// </summary>
    internal InternetConnection connection;
    internal KeyLibrary keys = new KeyLibrary();

    public int CurrentLevel
    {
        get
        {
            return currentLevel;
        }

        set
        {
            currentLevel = value;
        }
    }
		
    public int CurrentGameMode 
    {
        get 
        {
            return currentGameMode;
        }

        set 
        {
            currentGameMode = value;
        }
    }

    public int Discipline
    {
        get 
        {
            return discipline;
        }
    }

    public bool TutorialCompleted
    {
        get
        {
            return tutorialCompleted;
        }

        set
        {
            tutorialCompleted = value;
        }
    }

    public static Wrapper Instance
    {
        get
        {
            return instance;
        }
    }

    void Awake()
    {
        // Any later copy destroys itself so the first instance and its loaded data stay in use.
        if (instance != null)
        {
            Destroy(gameObject);
            return;
        }
        else
        {
            instance = this;
        }
        DontDestroyOnLoad(gameObject);
        Screen.orientation = ScreenOrientation.Portrait;
        Unibiller.onBillerReady += onBillerReady;
        Unibiller.onPurchaseComplete += onPurchased;
        Unibiller.Initialise();

        //default unlock values
        unlockedNinjas = new int[NINJA_TOTAL - 1];
        // One fewer slot than ninjasUsed; ninja content IDs start at 10, so ID 12 maps to index 2.
        for (int i = 0; i < NINJA_TOTAL - 1; ++i)
        {
            unlockedNinjas[i] = 0;
        }

        unlockedLevels = new int[LEVEL_TOTAL];
        for (int i = 0; i < LEVEL_TOTAL; ++i)
        {
            unlockedLevels[i] = 0;
        }

        unlockedPowers = new int[POWER_TOTAL];
        for (int i = 0; i < POWER_TOTAL; ++i)
        {
            unlockedPowers[i] = 0;
        }

        //default usage values
        ninjasUsed = new int[NINJA_TOTAL];
        for (int i = 0; i < NINJA_TOTAL; ++i)
        {
            ninjasUsed[i] = 0;
        }

        powersUsed = new int[POWER_TOTAL];
        for (int i = 0; i < POWER_TOTAL; ++i)
        {
            powersUsed[i] = 0;
        }

        // Indexed by game mode, with two modes.
        highScore = new int[2];
        for (int i = 0; i < highScore.Length; ++i )
        {
            highScore[i] = 0;
        }
        gamesPlayed = new int[2];
        for (int i = 0; i < gamesPlayed.Length; ++i)
        {
            gamesPlayed[i] = 0;
        }

        // Load runs after the defaults so every array already has its size before saved values
        // fill it.
        Load();
    }

    public bool PurchaseContent(int contentID, int cost, int amount)
    {
        bool output = false;

        int level = 10;
        level = ContentDepth(contentID);
        // Subtracting each range's start from the ID gives the array index, for example power ID
        // 102 becomes index 2.
        switch(level)
        {
            case 0:
                contentID -= 10;
                unlockedNinjas[contentID] = 1;
                keys.SaveNinjasUnlocks(unlockedNinjas);
                RemoveDiscipline(cost);
            break;

            case 1:
                contentID -= 100;
                int check = amount + unlockedPowers[contentID];
                // If the purchase would reach MAX_POWERS the amount becomes 0, so nothing is added
                // and cost * 0 charges nothing: with 18 owned, buying 3 is refused, with 17 owned
                // it succeeds.
                if (check >= MAX_POWERS)
                    amount = 0;
                
                cost *= amount;
                unlockedPowers[contentID] += amount;
                    keys.SavePowerUnlocks(unlockedPowers);
                RemoveDiscipline(cost);
                // Only the power case returns true; ninja and level unlocks and unknown IDs return
                // false.
                output = true;
            break;

            case 2:
                contentID -= 1000;
                unlockedLevels[contentID] = 1;
                keys.SaveLevelUnlocks(unlockedLevels);
                RemoveDiscipline(cost);
            break;

            default:
                Debug.LogWarning("Failed to Unlock Content! Check Content ID");
            break;
        }

        return output;
    }

    public bool CanPurchaseAgain(int contentID)
    {
        bool buyAgain = false;

        // Only powers can be bought more than once.
        if(ContentDepth(contentID) == 1)
        {
            buyAgain = true;
        }

        return buyAgain;
    }

    public void AddDiscipline(int amount)
    {
        Debug.Log(amount + " Discipline added");
        discipline += amount;
        totalDiscipline += amount;
        keys.SaveDiscipline(discipline);
        keys.SaveTotalDiscipline(totalDiscipline);
    }

    public void RemoveDiscipline(int cost)
    {
        // Clamps at zero rather than going negative.
        if(discipline - cost < 0)
        {
            discipline = 0;
        }
        else
        {
            discipline -= cost;
        }
        keys.SaveDiscipline(discipline);
    }
    public int ContentDepth(int contentID)
    {
        // 10 is the out-of-range result, which PurchaseContent treats as unknown; 10 to 99 is a
        // ninja, 100 to 999 a power, 1000 to 1999 a level.
        int level = 10;
        if(contentID >= 10 && contentID < 100)
        {
            level = 0;
        }
        else if(contentID >= 100 && contentID < 1000)
        {
            level = 1;
        }
        else if(contentID >= 1000 && contentID < 2000)
        {
            level = 2;
        }
        return level;
    }

    public void Load()
    {
        // keys is replaced with the KeyLibrary component on this object before any value is read.
        keys = GetComponent<KeyLibrary>();
        discipline = keys.LoadDiscipline();

        for (int i = 0; i < unlockedNinjas.Length; ++i )
        {
            unlockedNinjas[i] = keys.LoadNinjasUnlocks(i);
        }

        for (int i = 0; i < unlockedLevels.Length; ++i)
        {
            unlockedLevels[i] = keys.LoadLevelUnlocks(i);
        }

        for (int i = 0; i < unlockedPowers.Length; ++i)
        {
            unlockedPowers[i] = keys.LoadPowerUnlocks(i);
        }

        for (int i = 0; i < ninjasUsed.Length; ++i)
        {
            ninjasUsed[i] = keys.LoadNinjasUsed(i);
        }

        for (int i = 0; i < powersUsed.Length; ++i)
        {
            powersUsed[i] = keys.LoadPowersUsed(i);
        }
        highScore[0] = keys.LoadHighScore(0);
        highScore[1] = keys.LoadHighScore(1);

        gamesPlayed[0] = keys.LoadGamesPlayed(0);
        gamesPlayed[1] = keys.LoadGamesPlayed(1);

        totalDiscipline = keys.LoadTotalDiscipline();
        totalKills = keys.LoadTotalKills();

        // The last season played becomes the current level index that SpawnLevel uses.
        CurrentLevel = keys.LoadLastSeason();

        tutorialCompleted = keys.LoadTutorialComplete();

        nextInviteDay = keys.LoadInviteDate();
        nextShareDay = keys.LoadShareDate();

        for(int i = 0; i < transactions.Length; ++i)
        {
            transactions[i] = keys.LoadInApp(i);
        }
    }

    public bool CheckInternetConnection()
    {
        bool isConnected = false;

        if (connection == InternetConnection.Connected)
        {
            isConnected = true;
        }
        return isConnected;
    }

    public bool CheckShareDay(bool assign)
    {
        bool isShareDay = false;

        // With assign false this only checks; true also moves the next allowed time 24 hours ahead
        // and saves it.
        if (System.DateTime.Now > nextShareDay)
        {
            isShareDay = true;

            if (assign)
            {
                nextShareDay = System.DateTime.Now.AddHours(24);
                keys.SaveShareDate(nextShareDay);
            }
        }
        return isShareDay;
    }

    public bool CheckInviteDay(bool assign)
    {
        bool isInviteDay = false;

        // Same rule as CheckShareDay, for invites.
        if (System.DateTime.Now > nextInviteDay)
        {
            isInviteDay = true;

            if (assign)
            {
                nextInviteDay = System.DateTime.Now.AddHours(24);
                keys.SaveInviteDate(nextInviteDay);
            }
        }
        return isInviteDay;
    }

    void onBillerReady(UnibillState state)
    {
        Debug.Log("onBillerReady:" + state);
    }

    void onPurchased (PurchasableItem item)
    {
        Debug.Log("Purchase OK: " + item.Id);
        Debug.Log(string.Format ("{0} has now been purchased {1} times.", item.name, Unibiller.GetPurchaseCount (item)));

        int value = 0;
        // IDs are tested in 1000, 2000, 4000 order, so the first amount found in the ID wins; an
        // ID with none of them adds 0 discipline but still saves the counts.
        if(item.Id.Contains("1000"))
        {
            value = 1000;
            transactions[0]++;
        }
        else if(item.Id.Contains("2000"))
        {
            value = 2000;
            transactions[1]++;
        }
        else if(item.Id.Contains("4000"))
        {
            value = 4000;
            transactions[2]++;
        }
        keys.SaveInApp(transactions);
        AddDiscipline(value);
    }
}
