/*
 * Provides a hidden singleton, created on first access, that remembers which checkpoint last fired
 * its trigger event. On Awake it collects every CheckpointProp in the scene, orders them by x
 * position and subscribes to each one's trigger. A checkpoint's number is its index in that order.
 * DoReset clears the current checkpoint.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

[AddComponentMenu("")]
public class CheckpointManager : CachedMonoBehaviour, IReset
{
    static CheckpointManager instance;
    List<CheckpointProp> checkpoints = new List<CheckpointProp>();

    #region properties

    public static CheckpointManager Instance
    {
        get
        {
            // Initialize does nothing during shutdown or outside play mode, so this getter can
            // return null.
            if (!instance)
                Initialize();
            return instance;
        }
    }

    [System.ComponentModel.DefaultValue(null)]
    public CheckpointProp CurrentCheckpoint
    {
        get;
        private set;
    }


    #endregion

    #region public interface

    public static void Initialize()
    {
        if (!instance && !IsApplicationShuttingDown && Application.isPlaying)
        {
            var go = new GameObject("_CheckpointManager");
            go.hideFlags = HideFlags.HideInHierarchy | HideFlags.HideInInspector;
            instance = go.AddComponent<CheckpointManager>();
        }
    }

    public void DoReset()
    {
        CurrentCheckpoint = null;
    }
    
    public int GetCheckpointNumber(CheckpointProp cpoint)
    {
        // This is a linear search. It returns -1 for a checkpoint that was not collected during
        // Awake.
        for (int i = 0; i < checkpoints.Count; i++)
        {
            if (cpoint == checkpoints[i])
                return i;
        }
        return -1;
    }

    public int GetCurrentCheckpointNumber()
    {
        if (CurrentCheckpoint != null)
            return GetCheckpointNumber(CurrentCheckpoint);
        return -1;
    }
    #endregion

    #region Message handlers
    protected override void Awake()
    {
        base.Awake();

        var cp = (CheckpointProp[])FindSceneObjectsOfType(typeof(CheckpointProp));

        // Numbering follows world x. For example, checkpoints at x = 50, 10 and 30 get numbers 2,
        // 0 and 1.
        checkpoints = cp.OrderBy(p => p.transform.position.x).ToList();

        foreach (var c in checkpoints)
        {
            c.OnTriggered += checkpoint_OnTriggered;
        }
    }

    void checkpoint_OnTriggered(CheckpointProp checkpoint)
    {
        CurrentCheckpoint = checkpoint;
    }
    #endregion
}
