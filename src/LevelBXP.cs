/*
 * Implements ILevel as a ScriptableObject asset whose serialized fields hold fixed level data,
 * while player progress is read and written through PlayerPrefsManager under keys built from a
 * prefix plus the level Id. Derived checks such as HasAllCoins, HasBeatenTimeTrial and GetRating
 * combine saved values with the asset's totals and trial targets, and most return false until
 * IsCompleted is true. SubmitScore reports either this level's score or its World's overall score,
 * and records a failed report in IsScorePending.
 */
using System;
using UnityEngine;

public class LevelBXP : ScriptableObject, ILevel
{
    /// <summary>
    /// Chooses which trial can earn a rating point.
    /// </summary>
    public enum Type
    {
        TimeTrial,
        ScoreTrial
    }

    [SerializeField]
    int id;
    /// <summary>
    /// Id is the suffix of every saved key, so two assets with the same id share one set of saved
    /// progress.
    /// </summary>
    public int Id
    {
        get { return id; }
    }

    [SerializeField]
    string title = string.Empty;
    public string Title
    {
        get { return title; }
    }

    [SerializeField]
    bool isVisible = true;
    public bool IsVisible
    {
        get { return isVisible; }
    }

    [SerializeField]
    string scene = string.Empty;
    public string Scene
    {
        get { return scene; }
        set { scene = value; }
    }

    [SerializeField]
    AudioClip music = null;
    public AudioClip Music
    {
        get { return music; }
    }

    [SerializeField]
    bool isUnlocked = false;
    public bool IsUnlocked
    {
        // The serialized flag is ORed with the saved one, and the setter writes only the saved
        // value, so setting false cannot relock a level that the asset marks unlocked.
        get { return isUnlocked || PlayerPrefsManager.GetBool("LevelUnlocked" + Id.ToString(), false); }
        set
        {
            PlayerPrefsManager.SetBool("LevelUnlocked" + Id.ToString(), value);
        }
    }

    [SerializeField]
    bool isCompleted = false;
    public bool IsCompleted
    {
        get { return isCompleted || PlayerPrefsManager.GetBool("LevelCompleted" + Id.ToString(), false); }
        set 
        {
            // Read before writing so that World.TrackWorldFinished runs only on a change from not
            // completed to completed, and only when World tests true.
            bool wasCompleted = IsCompleted;
            PlayerPrefsManager.SetBool("LevelCompleted" + Id.ToString(), value);
            if(value && World && !wasCompleted)
                World.TrackWorldFinished();
        }
    }

    public bool HasFinished
    {
        // A saved finished flag counts only once the level is completed.
        get { return IsCompleted && PlayerPrefsManager.GetBool("LevelFinished" + Id.ToString(), false); }
        set { PlayerPrefsManager.SetBool("LevelFinished" + Id.ToString(), value); }
    }

    public bool HasAllCoins
    {
        // Exact equality with the asset total; with coinCount 0, every completed level reports all
        // coins.
        get { return IsCompleted && CurrentCoinCount == coinCount; }
    }

    public bool HasAllSprockets
    {
        get { return IsCompleted && CurrentSprocketCount == sprocketCount; }
    }

    public bool IsScorePending
    {
        get { return PlayerPrefsManager.GetBool("LevelIsScorePending" + Id.ToString(), false); }
        set { PlayerPrefsManager.SetBool("LevelIsScorePending" + Id.ToString(), value); }
    }
    /// <summary>
    /// For example, Id 7 gives "Level7".
    /// </summary>
    public string FacebookLeaderboardId
    {
        get { return "Level" + Id.ToString(); }
    }
    public bool IsFacebookScorePending
    {
        get { return PlayerPrefsManager.GetBool("LevelIsFacebookScorePending" + Id.ToString(), false); }
        set { PlayerPrefsManager.SetBool("LevelIsFacebookScorePending" + Id.ToString(), value); }
    }

    public int coinCount = 0;  // total number of coins in the level
    public int sprocketCount = 0;  // total number of sprockets in the level

    public int CurrentSprocketCount
    {
        get { return PlayerPrefsManager.GetInt("LevelSprocketCount" + Id.ToString(), 0); }
        set { PlayerPrefsManager.SetInt("LevelSprocketCount" + Id.ToString(), value); }
    }

    public Type type = Type.TimeTrial;

    public float timeTrial = 0;  // Time for the timetrial

    public int scoreTrial = 0;  // Score for the scoretrial

    public float CurrentTimeTrial
    {
        // The default of float.MaxValue means a level with no saved time never passes
        // HasBeatenTimeTrial.
        get { return PlayerPrefsManager.GetFloat("LevelTimeTrial" + Id.ToString(), float.MaxValue); }
        set { PlayerPrefsManager.SetFloat("LevelTimeTrial" + Id.ToString(), value); }
    }
    public int CurrentScoreTrial
    {
        get { return PlayerPrefsManager.GetInt("LevelScoreTrial" + Id.ToString(), 0); }
        set { PlayerPrefsManager.SetInt("LevelScoreTrial" + Id.ToString(), value); }
    }
    public int CurrentCoinCount
    {
        get { return PlayerPrefsManager.GetInt("LevelCoinCount" + Id.ToString(), 0); }
        set { PlayerPrefsManager.SetInt("LevelCoinCount" + Id.ToString(), value); }
    }
    public int CurrentScore
    {
        get { return PlayerPrefsManager.GetInt("LevelScore" + Id.ToString(), 0); }
        set { PlayerPrefsManager.SetInt("LevelScore" + Id.ToString(), value); }
    }
    public int NumberOfTries
    {
        get { return PlayerPrefsManager.GetInt("LevelTries" + Id.ToString(), 0); }
        set { PlayerPrefsManager.SetInt("LevelTries" + Id.ToString(), value); }
    }

    /// <summary>
    /// Returns 0 to 3, and 0 unless both unlocked and completed. Example: finished, a time trial
    /// with 41.7 saved against a target of 42, and 5 of 6 sprockets gives 2.
    /// </summary>
    public int GetRating()
    {
        int rating = 0;
        if(IsUnlocked && IsCompleted)
        {
            if(HasFinished)
            {
                rating++;
            }
            // The else-if means only the trial matching type can add a point.
            if(IsTimeTrial && HasBeatenTimeTrial)
            {
                rating++;
            }
            else if(IsScoreTrial && HasBeatenScoreTrial)
            {
                rating++;
            }
            if(HasAllSprockets)
            {
                rating++;
            }
        }
        return rating;
    }

    public bool HasBeatenTimeTrial
    {
        // The saved time is floored first, so 42.9 against a target of 42 still passes.
        get { return IsCompleted && Mathf.Floor(CurrentTimeTrial) <= timeTrial; }
    }

    public bool HasBeatenScoreTrial
    {
        // With scoreTrial 0 and the default saved score of 0, any completed level passes.
        get { return IsCompleted && (CurrentScoreTrial >= scoreTrial); }
    }

    public bool HasPlatinum
    {
        get { return PlayerPrefsManager.GetBool("HasPlatinum" + Id.ToString(), false); }
        set { PlayerPrefsManager.SetBool("HasPlatinum" + Id.ToString(), value); }
    }

    public bool IsTimeTrial { get { return type == Type.TimeTrial; } }
    public bool IsScoreTrial { get { return type == Type.ScoreTrial; } }

    public void IncreaseTries()
    {
        NumberOfTries++;
    }

    public World World { get;set; }

    public void SubmitScore()
    {
        // Without an AchievementsManager instance nothing is reported and IsScorePending is left
        // unchanged.
        if (AchievementsManager.Instance)
        {
            int score = 0;
            string board = string.Empty;
            if(leaderboardType == LeaderboardSubmitType.World)
            {
                // If World is not set, board stays empty and the check below skips reporting.
                if(World)
                {
                    score = World.GetOverallScore();
                    board = World.leaderboard;
                }
            }
            else
            {
                score = CurrentScore;
                board = leaderboard;
            }
            if (!string.IsNullOrEmpty(board))
            {
                // The callback marks the score pending on failure and clears the flag on success.
                AchievementsManager.Instance.ReportScore(score, board, (bool success) => { IsScorePending = !success; });
            }
        }
    }

    public static string TrialTimeLocaId { get { return "LevelTrial.Time"; } }
    public static string TrialScoreLocaId { get { return "LevelTrial.Score"; } }

    public string leaderboard = string.Empty;

    public LeaderboardSubmitType leaderboardType;
}
