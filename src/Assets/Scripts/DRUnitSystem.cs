/*
 * Forwards open and close calls to the character, upgrade and pet panel controllers. It also
 * remembers the last clicked character or pet item. UpgradeState records which kind of item was
 * set most recently, so callers should read GetCurrentState before using either getter.
 */
using UnityEngine;

public class DRUnitSystem : MonoBehaviour 
{
    public CharacterControl CharacteControlScript;
    public UpgradeControl CharacterUpgradeControlScript;
    public PetControl PetControlScript;

    public enum UpgradeState { none = 0, Character, Pet }
    /// <summary>
    /// Set to none at Start and changed only by the SetCurrentItem overloads.
    /// </summary>
    private UpgradeState currentUpgradeState;

    private CharacterItemViewController currentClickCharacterItem;
    private PetItemViewController currentClickPetItem;
	
	
    // Use this for initialization
    void Start () 
    {
        currentUpgradeState = UpgradeState.none;
	}
	
	// Update is called once per frame
	void Update () 
    {

	}

    public void CharacterPanelOpen()
    {
        CharacteControlScript.Open();
    }

    public void CharacterPanelClose()
    {
        CharacteControlScript.Close();
    }

    public void PetPanelOpen()
    {
        PetControlScript.Open();
    }

    public void PetPanelClose()
    {
        PetControlScript.Close();
    }

    public void UpgradePanelOpen()
    {
        CharacterUpgradeControlScript.Open();
    }

    public void UpgradePanelClose()
    {
        CharacterUpgradeControlScript.Close();
    }

    /// <summary>
    /// The pet item is not cleared here, so the state, not whether a field is null, tells which
    /// item is current.
    /// </summary>
    public void SetCurrentItem(CharacterItemViewController item)
    {
         currentClickCharacterItem = item;
         currentUpgradeState = UpgradeState.Character;
    }

    public void SetCurrentItem(PetItemViewController item)
    {
        currentClickPetItem = item;
        currentUpgradeState = UpgradeState.Pet;
    }

    public UpgradeState GetCurrentState()
    {
        return currentUpgradeState;
    }

    /// <summary>
    /// Logs when no character item has been set but still returns null, so callers must check the
    /// result.
    /// </summary>
    public CharacterItemViewController GetCurrentCharacterClickItem()
    {
        if (currentClickCharacterItem == null)
        {
            Debug.Log("Item is null");
        }

        return currentClickCharacterItem;
    }

    /// <summary>
    /// Same as the character getter: it logs and returns null until a pet item is set.
    /// </summary>
    public PetItemViewController GetCurrentPetClickItem()
    {
        if (currentClickPetItem == null)
        {
            Debug.Log("Item is null");
        }

        return currentClickPetItem;
    }

}
