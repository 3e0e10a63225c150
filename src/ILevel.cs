/*
 * Defines what every level exposes: fixed data such as id, title, scene and music; saved progress
 * such as unlock, completion, coin and sprocket counts and trial results; and the World it belongs
 * to.
 */
using UnityEngine;
using P31RestKit;
using I2.Loc;

public interface ILevel
{
    int Id {get;}
    string Title {get;}
    bool IsVisible {get;}
    string Scene {get; set;}
    AudioClip Music {get;}
    bool IsUnlocked {get; set;}
    bool IsCompleted {get; set;}
    bool HasFinished {get; set;}
    bool HasAllCoins {get;}
    bool HasAllSprockets {get;}
    int CurrentSprocketCount {get;}
    float CurrentTimeTrial {get;}
    int CurrentScoreTrial {get;}
    int CurrentCoinCount{get;}
    int CurrentScore {get; set;}
    int NumberOfTries{get;  set;}
    bool HasBeatenTimeTrial {get;}
    bool HasBeatenScoreTrial {get;}
    bool HasPlatinum {get; set;}
    World World {get; set;}
    bool IsScorePending {get; set;}
    bool IsFacebookScorePending {get; set;}
    
    bool IsTimeTrial { get; }
    bool IsScoreTrial { get; }

    /// <summary>
    /// Sends this level's score to a leaderboard.
    /// </summary>
    void SubmitScore();

}
