/*
 * Holds string IDs for achievements, a leaderboard and an event, used as constants in
 * play-services calls. BallShop passes the fireball ID when that ball is bought and the unlock-all
 * ID on every purchase.
 */
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.UI;

public static class GPGSIds
{
    /// <summary>
    /// BallShop increments this by 20 on each successful ball purchase.
    /// </summary>
    public const string achievement_unlock_all = "ACHIEVEMENT_UNLOCK_ALL_ID";
    public const string achievement_30_games = "ACHIEVEMENT_30_GAMES_ID";
    public const string achievement_die_through_trap = "ACHIEVEMENT_DIE_THROUGH_TRAP_ID";
    public const string leaderboard_highscore__leaderboard = "LEADERBOARD_HIGHSCORE_ID";
    public const string achievement_50_crystals = "ACHIEVEMENT_50_CRYSTALS_ID";
    public const string event_scorepunktzahl = "EVENT_SCORE_ID";
    public const string achievement_1000_crystals = "ACHIEVEMENT_1000_CRYSTALS_ID";
    public const string achievement_unlock_the_fireball = "ACHIEVEMENT_UNLOCK_THE_FIREBALL_ID";
}
