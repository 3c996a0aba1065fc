/*
 * A lazily created singleton that holds player state for the run. The first read of Instance
 * builds it and loads its saved values from PlayerPrefs. The other properties start at their
 * defaults, and the auto-property setters never write back to PlayerPrefs.
 */
using UnityEngine;

public class MainGame
{
    #region Properties

    private static MainGame _instance;
    public static MainGame Instance {
        get{
            // Loading happens only on first access. Later changes must go through the setters, as
            // MainScreenAds does for isRemovedAds.
            if(_instance == null)
            {
                _instance = new MainGame();
                _instance.InitializeGame_FromPlayerPrefernces();
            }
            return _instance;
        }        
    }
    public bool isPlayingFirstTime { get; set; }
    public bool isSharedOnFacebook { get; set; }
    public bool isRemovedAds { get; set; }
    public bool isSound { get; set; }
    public bool isMusic { get; set; }
    public bool isGameOver { get; set; }
    public bool isGamePaused { get; set; }
    public bool isLevelCompleted { get; set; }
    public int currenLevel { get; set; }
    public int levelsUnlocked { get; set; }
    public float enemyDamageFactor { get; set; }
    public bool mainMenuAdDisplayed { get; set; }
    public int bestScore { get; set; }
    public int tickCount { get; set; }
    #endregion

    #region Methods

    public void InitializeGame_FromPlayerPrefernces()
    {
        this.levelsUnlocked = PlayerPrefs.GetInt(Constants.PLAYER_PREF_LEVELS_UNLOCKED);
        // A flag is true only when its stored int is exactly 1. A missing key reads as 0, so every
        // flag is false on a first run.
        this.isMusic = PlayerPrefs.GetInt(Constants.PLAYER_PREF_MUSIC) == 1 ? true : false;
        this.isSound = PlayerPrefs.GetInt(Constants.PLAYER_PREF_SOUND) == 1 ? true : false;
        this.isSharedOnFacebook = PlayerPrefs.GetInt(Constants.PLAYER_PREF_SHARED_ON_FACEBOOK) == 1 ? true : false;
        this.isPlayingFirstTime = PlayerPrefs.GetInt(Constants.PLAYER_PREF_PLAYING_FIRST_TIME) == 1 ? true : false;
        this.isRemovedAds = PlayerPrefs.GetInt(Constants.PLAYER_PREF_STORE_REMOVE_ADS) == 1 ? true : false;
        // A missing best score reads as 0.
        this.bestScore = PlayerPrefs.GetInt(Constants.PLAYER_BEST_SCORE);
        // tickCount is not saved and is reset to 3 whenever the values are loaded.
        this.tickCount = 3;
    }

    #endregion
}
