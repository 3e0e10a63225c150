/*
 * Shows one matching costume piece per slot (head, body, legs) on a bike character and plays an
 * equip effect when the player equips something new. When enabled, it reads the local player's
 * equipped item ids, resolves them through the item manager, applies them, and then starts
 * listening for equip events. The three setters share one pattern: enable the slot objects whose
 * names match the item's object name, disable the rest, and record the match. The event handler
 * routes each item type to a setter and spawns a pooled particle effect at the newly shown piece.
 */
using UnityEngine;

[AddComponentMenu("BXP/Logic/Character/BikeCharacterCostumeController")]
public class BikeCharacterCostumeController : BikeCharacterController 
{
	/// <summary>
	/// Each array holds the alternative pieces for one slot; an item selects pieces by
	/// case-insensitive match of GameObject name against its gameObjectName.
	/// </summary>
	public GameObject[] heads;
    public GameObject[] bodies;
    public GameObject[] legs;
    public GameObject equipEffect;
    
    /// <summary>
    /// Null when the last item given was null or matched no piece.
    /// </summary>
    public GameObject CurrentHead { get; private set; }
    public GameObject CurrentBody { get; private set; }
    public GameObject CurrentLegs { get; private set; }
    
    protected override void OnEnable()
    {
        base.OnEnable();
        
        // The listener is added only after these three setters run, so the initial costume plays
        // no equip effect.
        BXPItem headItem = MonoBehaviourSingleton<BXPItemManager>.Instance.GetItem(Singleton<LocalPlayer>.Instance.HeadId);
        BXPItem bodyItem = MonoBehaviourSingleton<BXPItemManager>.Instance.GetItem(Singleton<LocalPlayer>.Instance.BodyId);
        BXPItem legsItem = MonoBehaviourSingleton<BXPItemManager>.Instance.GetItem(Singleton<LocalPlayer>.Instance.LegsId);
        
        SetHead(headItem);
        SetBody(bodyItem);
        SetLegs(legsItem);
        
        Singleton<EventSystem>.Instance.AddListener<EquippedItemEvent>(HandleEquippedItemEvent);
    }
    
    private void OnDisable()
    {
        Singleton<EventSystem>.Instance.RemoveListener<EquippedItemEvent>(HandleEquippedItemEvent);
    }
    
    public GameObject SetHead(BXPItem item)
    {
        // Cleared first so an item with no matching piece returns null; a null item leaves the
        // slot's active objects as they were.
        CurrentHead = null;
        if (item != null)
        {
            // True only for Character-type items; equipping any other item type here sets it
            // false.
            Character.IsFemale = item.Type == BXPItem.ItemType.Character;
            foreach (GameObject g in heads)
            {
                // If several pieces match, all are activated but the last one becomes CurrentHead.
                bool selected = g.name.EqualsIgnoreCase(item.gameObjectName);
                
                IMGTools.SetActive(g, selected);
                if (selected)
                {
                    CurrentHead = g;
                }
            }
        }
        return CurrentHead;
    }
    
    public GameObject SetBody(BXPItem item)
    {
        CurrentBody = null;
        if (item != null)
        {
            Character.IsFemale = item.Type == BXPItem.ItemType.Character;
            foreach (GameObject g in bodies)
            {
                bool selected = g.name.EqualsIgnoreCase(item.gameObjectName);
                
                IMGTools.SetActive(g, selected);
                if (selected)
                {
                    CurrentBody = g;
                }
            }
        }
        return CurrentBody;
    }
    
    public GameObject SetLegs(BXPItem item)
    {
        CurrentLegs = null;
        if (item != null)
        {
            Character.IsFemale = item.Type == BXPItem.ItemType.Character;
            foreach (GameObject g in legs)
            {
                bool selected = g.name.EqualsIgnoreCase(item.gameObjectName);
                
                IMGTools.SetActive(g, selected);
                if (selected)
                {
                    CurrentLegs = g;
                }
            }
        }
        return CurrentLegs;
    }
    
    private void HandleEquippedItemEvent(EquippedItemEvent ev)
    {
        bool play = false;
        GameObject equippedObject = null;
        switch (ev.Item.Type)
        {
            case BXPItem.ItemType.Head:
                equippedObject = SetHead(ev.Item);
                play = true;
                break;
            case BXPItem.ItemType.Body:
                equippedObject = SetBody(ev.Item);
                play = true;
                break;
            case BXPItem.ItemType.Legs:
                equippedObject = SetLegs(ev.Item);
                play = true;
                break;
            // A Character item uses one object name for all three slots, e.g. name "Ninja"
            // activates head, body and legs objects named "ninja", each getting its own effect;
            // play stays false so no extra effect follows.
            case BXPItem.ItemType.Character:
                equippedObject = SetHead(ev.Item);
                PlayEffect(equippedObject);
                
                equippedObject = SetBody(ev.Item);
                PlayEffect(equippedObject);
                
                equippedObject = SetLegs(ev.Item);
                PlayEffect(equippedObject);
                break;
        }
        if (play)
        {
            PlayEffect(equippedObject);
        }
    }
    
    private void PlayEffect(GameObject equippedObject)
    {
        // Unity's implicit bool conversion skips unassigned or destroyed objects, so a slot
        // without a match spawns nothing.
        if (equipEffect && equippedObject)
        {
            GameObject g = GameObjectPool.Instantiate(equipEffect);
            g.transform.position = equippedObject.renderer.bounds.center;
            g.transform.particleSystem.Play();
        }
    }
}
