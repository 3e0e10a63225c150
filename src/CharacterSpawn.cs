/*
 * Spawns a character from a prefab as a child of this object when enabled, and removes it when
 * this object is destroyed. Enabling first picks up any character already among the children and
 * destroys it, then spawns a fresh one if spawnOnAwake is set. Creating a character always
 * destroys the previous one first. The optional shadow object is switched on after a character is
 * set up and switched off whenever it is destroyed.
 */
using UnityEngine;

/// Spawns a character as a child under the spawner
[AddComponentMenu("BXP/Logic/CharacterSpawn")]
public class CharacterSpawn : CachedMonoBehaviour 
{
    public BikeCharacter CurrentCharacter { get; private set; }

    [SerializeField]
    private BikeCharacter defaultCharacterPrefab;

    [SerializeField]
    private BikeCharacter.State characterStartState;

    [SerializeField]
    private GameObject shadowProjector;

    [SerializeField]
    private bool spawnOnAwake = true;

    protected override void OnEnable()
    {
        base.OnEnable();

        // Finds a character already among the children so the next call can remove it. Without
        // this, an existing child would stay alongside the new spawn.
        CurrentCharacter = GetComponentInChildren<BikeCharacter>();

        DestroyCharacter();

        if (spawnOnAwake)
            CreateCharacter();
    }

    private void OnDestroy()
    {
        DestroyCharacter();
    }

    [ContextMenu("Destroy Character")]
    private void DestroyCharacter()
    {
        if (CurrentCharacter)
            IMGTools.DestroyImmediate(CurrentCharacter.gameObject, false);

        if (shadowProjector)
            IMGTools.SetActive(shadowProjector, false);

        CurrentCharacter = null;
    }

    [ContextMenu("Create Character")]
    public void CreateCharacter()
    {
        DestroyCharacter();

        if (defaultCharacterPrefab)
        {
            if (Application.isPlaying)
                CurrentCharacter = ((GameObject)Instantiate(defaultCharacterPrefab.gameObject)).GetComponent<BikeCharacter>();
            else
                CurrentCharacter = ((GameObject)Instantiate(defaultCharacterPrefab.gameObject)).GetComponent<BikeCharacter>();

            CurrentCharacter.transform.position = transform.position;
            CurrentCharacter.transform.rotation = transform.rotation;
        }

        // This is also reached when no prefab is set. DestroyCharacter has already nulled
        // CurrentCharacter, so nothing is configured and the shadow stays off.
        if (CurrentCharacter)
        {
            CurrentCharacter.SetState(characterStartState);
            CurrentCharacter.transform.parent = transform;
            // Assigning transform.parent keeps the world transform, which can change the local
            // scale under a scaled spawner. This line restores the prefab's own scale.
            CurrentCharacter.transform.localScale = defaultCharacterPrefab.transform.localScale;
            CurrentCharacter.gameObject.SetLayerRecursively(gameObject.layer);

            if (shadowProjector)
                IMGTools.SetActive(shadowProjector, true);
        }
    }
}
