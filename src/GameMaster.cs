/*
 * Keeps the player's progress and settings in static fields and saves them to a binary file under
 * Application.persistentDataPath, using a PlayerData object as the snapshot. When enabled, the
 * first instance survives scene loads, and any later instance destroys itself before it loads
 * anything. If no save file exists yet, one is written from the initial field values, with bobo as
 * the current character, so that Load always has a file to read. Save copies every persisted
 * static into PlayerData and serializes it. Load copies the values back, sets the language, makes
 * sure bobo is owned, and then passes control to LevelDesign and InitializeWorlds;
 * InitializeWorlds ends by calling Save again.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine.UI;
using Firebase;
using Firebase.Analytics;

public class GameMaster : MonoBehaviour
{
    /// <summary>
    /// Set by the surviving instance in OnEnable; other classes reach Save through it.
    /// </summary>
    public static GameMaster gameMaster;

    //Global Variables--------------------------------------------------
    public static int score;
    /// <summary>
    /// promoMax and sessionTimer are never written by Save, so they start from their initial values
    /// on every launch. Every other static listed here is persisted.
    /// </summary>
    public static int maxScore;
    public static int life = 5;
    public static int maxLife = 5;
    public static int maxCollectedKey = 20;
    public static DateTime time;
    public static bool music = true;
    public static bool sfx = true;
    public static bool rated = false;
    public static bool shared = false;
    public static bool purchased = false;
    public static int worldIndex = 0;
    /// <summary>
    /// Replaced by the deserialized list in Load and then merged with the built-in world
    /// definitions by InitializeWorlds.Checking.
    /// </summary>
    public static List<WorldClass> worlds = new List<WorldClass>();
    /// <summary>
    /// In Load, an empty list decides whether LevelDesign.ld.Initialize or Checking runs.
    /// </summary>
    public static List<List<bool>> worldsStar = new List<List<bool>>();
    public static int collectedStars = 0;
    public static int collectedKeys = 2;
    public static List<FriendNameEnum.Friends> buyedCharacters = new List<FriendNameEnum.Friends>();  //obtained characters
    public static FriendNameEnum.Friends currentCharName;
    public static int todayKeys = 0;
    public static int dieCycle = 0;
    public static int gameOverCount = 0;
    public static float gamePlayTimer = 0;
    public static int gamePlayed = 0;
    public static int videoWatched = 0;
    public static bool isSlideYet = false;
    public static bool firstTimePlay = true;
    public static DateTime LastPlayDate = DateTime.Now;
    public static int jumpCount = 0;
    public static List<string> collectRewardDays = new List<string>();
    public static float sessionTimer = 0;
    public static int promoMax = 1;
    public static int promoCount = 0;
    public static bool jumpTutorial = true;
    public static bool doubleJumpTutorial = true;

    public static List<string> achieved = new List<string>();
    public static List<string> retryToAchieve = new List<string>();
    //-------------------------------------------------------------------

    string fileName = "/circleInfo.dat";
    bool firstLoaded = false;
    bool firstPlay = true;

    void OnEnable()
    {
        if (gameMaster == null)
        {
            // The object is marked before becoming the singleton, so the one instance that holds
            // the loaded state carries over between scenes.
            DontDestroyOnLoad(gameObject);
            gameMaster = this;
        }
        else if(gameMaster != this)
        {
            // A duplicate returns before Load, so it does not reload the file and overwrite the
            // statics that the surviving instance already holds.
            Destroy(gameObject);
            return;
        }

        // On a first run the file is written from the default values, and Load then reads those
        // defaults back.
        if (!IsFileExists())
        {
            currentCharName = FriendNameEnum.Friends.bobo;
            Save();
        }

        // Load calls LevelDesign.ld and InitializeWorlds.initWorld, so those singletons must
        // already be assigned when this object enables.
        Load();
    }

    void Update()
    {
        // gamePlayTimer is saved and loaded, so it keeps adding up across launches; sessionTimer
        // restarts at zero each launch.
        gamePlayTimer += Time.deltaTime;
        sessionTimer += Time.deltaTime;
    }

    /// <summary>
    /// Adds the current date, formatted as a short date string in the current culture, without
    /// checking for duplicates, so two calls on the same day store that date twice.
    /// </summary>
    public void SetRewardDay()
    {
        LastPlayDate = DateTime.Now;
        collectRewardDays.Add(DateTime.Now.ToShortDateString());
    }

    void Start()
    {
        // Unity ignores targetFrameRate while vSync is on, so vSync is turned off first for the 60
        // fps cap to apply.
        QualitySettings.vSyncCount = 0;
        Application.targetFrameRate = 60;
    }

    public void Save() //Saves all necessary datas
    {
        BinaryFormatter bf = new BinaryFormatter();
        // File.Create truncates any existing save, so each Save replaces the whole file.
        FileStream fs = File.Create(Application.persistentDataPath + fileName);

        PlayerData data = new PlayerData();

        data.score = score;
        data.maxScore = maxScore;
        data.life = life;
        data.todayKeys = todayKeys;
        data.dieCycle = dieCycle;
        data.maxLife = maxLife;
        data.maxCollectedKey = maxCollectedKey;
        data.time = time;
        data.music = music;
        data.sfx = sfx;
        data.rated = rated;
        data.shared = shared;
        data.purchased = purchased;
        data.gameOverCount = gameOverCount;
        data.gamePlayTimer = gamePlayTimer;
        data.gamePlayed = gamePlayed;
        data.videoWatched = videoWatched;
        data.isSlideYet = isSlideYet;
        data.firstTimePlay = firstTimePlay;

        data.worldIndex = worldIndex;
        // The lists are assigned as references, so their contents are captured only when Serialize
        // runs.
        data.worlds = worlds;
        data.worldsStar = worldsStar;
        data.collectedStars = collectedStars;
        data.collectedKeys = collectedKeys;
        data.jumpTutorial = jumpTutorial;
        data.doubleJumpTutorial = doubleJumpTutorial;
        data.LastPlayDate = LastPlayDate;
        data.jumpCount = jumpCount;
        data.collectRewardDays = collectRewardDays;
        data.achieved = achieved;
        data.retryToAchieve = retryToAchieve;
        data.currentCharName = currentCharName;
        data.buyedCharacters = buyedCharacters;
        data.promoCount = promoCount;

        bf.Serialize(fs, data);
        fs.Close();
    }

    public bool IsFileExists() //Check whether the save file exists
    {
        // Save and Load build this same path from persistentDataPath and fileName.
        return File.Exists(Application.persistentDataPath + fileName);
    }

    public void Load() //Load All settings from the save file
    {
        if (File.Exists(Application.persistentDataPath + fileName))
        {
            BinaryFormatter bf = new BinaryFormatter();
            // The file holds a single serialized PlayerData object, which is cast back on the next
            // line.
            FileStream fs = File.Open(Application.persistentDataPath + fileName, FileMode.Open);

            PlayerData data = (PlayerData)bf.Deserialize(fs);
            fs.Close();

            collectedStars = data.collectedStars;
            collectedKeys = data.collectedKeys;
            score = data.score;
            maxScore = data.maxScore;
            life = data.life;
            todayKeys = data.todayKeys;
            dieCycle = data.dieCycle;
            maxLife = data.maxLife;
            maxCollectedKey = data.maxCollectedKey;
            time = data.time;
            music = data.music;
            sfx = data.sfx;
            rated = data.rated;
            shared = data.shared;
            purchased = data.purchased;
            gameOverCount = data.gameOverCount;
            gamePlayTimer = data.gamePlayTimer;
            gamePlayed = data.gamePlayed;
            videoWatched = data.videoWatched;
            isSlideYet = data.isSlideYet;
            firstTimePlay = data.firstTimePlay;
            worldIndex = data.worldIndex;
            jumpTutorial = data.jumpTutorial;
            doubleJumpTutorial = data.doubleJumpTutorial;
            LastPlayDate = data.LastPlayDate;
            jumpCount = data.jumpCount;
            // These assignments replace the static lists with the deserialized ones, so references
            // to the old lists held elsewhere no longer follow the game state.
            collectRewardDays = data.collectRewardDays;
            achieved = data.achieved;
            retryToAchieve = data.retryToAchieve;
            currentCharName = data.currentCharName;
            buyedCharacters = data.buyedCharacters;
            promoCount = data.promoCount;

            // The language is chosen from the device setting on every load and is never read from
            // the save.
            SetLanguage();

            // Guarantees that the default character is always in the owned list, even when the
            // save has it missing.
            if (!buyedCharacters.Contains(FriendNameEnum.Friends.bobo))
            {
                buyedCharacters.Add(FriendNameEnum.Friends.bobo);
            }

            // worlds and worldsStar are assigned before the LevelDesign branch below, which reads
            // worldsStar.Count and uses the saved state.
            worlds = data.worlds;
            worldsStar = data.worldsStar;

            //Level Design Hack
            if (worldsStar.Count == 0)
            {
                // An empty star list means no level star data has been saved yet.
                LevelDesign.ld.Initialize();
            }
            else
            {
                LevelDesign.ld.Checking();
            }

            //Initialize worlds
            InitializeWorlds.initWorld.OnStartGame();
        }
    }

    /// <summary>
    /// Simplified and Traditional Chinese get their own codes, and every other system language
    /// falls back to "en". Each branch sets both the active language and the default language.
    /// </summary>
    void SetLanguage()  //This sets the language settings according to the player's phone's language setting
    {
        if (Application.systemLanguage == SystemLanguage.ChineseSimplified)
        {
            SmartLocalization.LanguageManager.Instance.ChangeLanguage("zh-CHS");
            SmartLocalization.LanguageManager.Instance.defaultLanguage = "zh-CHS";
        }
        else if (Application.systemLanguage == SystemLanguage.ChineseTraditional)
        {
            SmartLocalization.LanguageManager.Instance.ChangeLanguage("zh-CHT");
            SmartLocalization.LanguageManager.Instance.defaultLanguage = "zh-CHT";
        }
        else
        {
            SmartLocalization.LanguageManager.Instance.ChangeLanguage("en");
            SmartLocalization.LanguageManager.Instance.defaultLanguage = "en";
        }
    }
}

/// <summary>
/// The serializable snapshot that Save writes and Load reads, with one field for each persisted
/// static in GameMaster. The list fields start empty, so a new instance holds no null lists before
/// Save fills them.
/// </summary>
[Serializable]
class PlayerData
{
    public int score;
    public int maxScore;
    public int life;
    public int maxLife;
    public int maxCollectedKey;
    public DateTime time;
    public bool music;
    public bool sfx;
    public bool rated;
    public bool shared;
    public bool purchased;
    public int gameOverCount;
    public float gamePlayTimer;
    public int gamePlayed;
    public int videoWatched;
    public bool isSlideYet;
    public bool firstTimePlay;
    public int worldIndex;
    public List<WorldClass> worlds = new List<WorldClass>();
    public List<List<bool>> worldsStar = new List<List<bool>>();
    public int collectedStars;
    public int collectedKeys;
    public bool jumpTutorial;
    public bool doubleJumpTutorial;
    public DateTime LastPlayDate;
    public int jumpCount;
    public FriendNameEnum.Friends currentCharName;
    public int todayKeys;
    public int dieCycle;
    public int promoCount;
    public List<string> collectRewardDays = new List<string>();
    public List<string> achieved = new List<string>();
    public List<string> retryToAchieve = new List<string>();
    public List<FriendNameEnum.Friends> buyedCharacters = new List<FriendNameEnum.Friends>();
}
