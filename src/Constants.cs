/*
 * Holds static state shared across scenes: the scene name set before the loading scene is opened,
 * the speed tables for clock needles and rings, the game-over flag, and the PlayerPrefs key names.
 */
using UnityEngine;

public static class Constants {
    public static string SceneToLoad = string.Empty;
	public static int ActiveLevel;
    //Bounds for the current level
    public static float[] Speeds = { 0.1f, 0.15f, 0.2f, 0.25f };
    public static float[] RingSpeeds = { 0.05f, 0.1f, 0.15f };
    public static Rect Bounds;
    public static bool IsGameOver = false;

    public static string PLAYER_PREF_PLAYING_FIRST_TIME = "playing_first_time";
    public static string PLAYER_PREF_SHARED_ON_FACEBOOK = "shared_on_facebook";
    public static string PLAYER_PREF_SOUND = "sound";
    public static string PLAYER_PREF_MUSIC = "music";

    public static string PLAYER_PREF_COINS = "coins";
    public static string PLAYER_PREF_LEVELS = "levels";
    public static string PLAYER_PREF_STORE_REMOVE_ADS = "remove_ads";

    public static string PLAYER_PREF_LEVELS_UNLOCKED= "levels_unlocked";

    public static bool playingFirstTime = false;

    public static string PLAYER_BEST_SCORE = "best_score";
}
