/*
 * Maps item kind and colour to sounds configured in the inspector for kill, change and collect
 * events, through one persistent instance. Each PlayOn* method returns whether a sound was played,
 * which lets callers such as MovingJelly.Kill fall back to a default clip when it returns false.
 */
using System.Collections.Generic;
using UnityEngine;

// Should not be used for non-common candy 
[System.Serializable]
public class CandySoundMap {
	[Header("Specific type or None for any:")]
 	public ItemKind itemKind;
	/// <summary>
	/// GetSoundSetting treats ColorKind.None on either side as matching any colour.
	/// </summary>
	[Header("Specific color or Random for any:")]
 	public ColorKind colorKind;
	[Header("When candy is killed:")]
    public SoundSettings uiSoundSettingKill;
    [Header("When candy changes:")]
    public SoundSettings uiSoundSettingChange;
    [Header("When candy collected:")]
    public SoundSettings uiSoundSettingCollect;
}

public class SoundCandyManager : MonoBehaviour
{
	/// <summary>
	/// The first instance to wake keeps this slot and survives scene loads. Any later copy destroys
	/// itself.
	/// </summary>
	static internal SoundCandyManager instance;

	// Should not be used for indifferent candy
	public List<CandySoundMap> candySounds;
 
    void Awake ()
    {
        if (instance == null) {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }
    
    /// <summary>
    /// Returns the first match in list order, so a catch-all entry (None, None) placed early hides
    /// every entry after it.
    /// </summary>
    private CandySoundMap GetSoundSetting(ItemKind itemKind, ColorKind colorKind) {
        foreach (CandySoundMap c in candySounds) {
	    	if (itemKind == c.itemKind || c.itemKind == ItemKind.None) {
	    		if (colorKind == c.colorKind || colorKind == ColorKind.None || c.colorKind == ColorKind.None) {
	    			return c;
	    		}
	    	}
	    }
	    return null;
    }

    public bool PlayOnKill(CandyObject candy)
    {
    	if (candy == null) {
    		return false;
    	}
    	return PlayOnKill(candy.GetKind(), candy.GetColor());
    }

    public bool PlayOnKill(ItemKind itemKind, ColorKind colorKind)
    {
	    CandySoundMap c = GetSoundSetting(itemKind, colorKind);
	    // A matching entry that has no kill setting returns false. The search does not go on to
	    // later entries.
	    if (c == null || c.uiSoundSettingKill == null) {
	    	return false;
	    }

	    c.uiSoundSettingKill.Play();
	    return true;
    }

    public bool PlayOnChange(CandyObject candy)
    {
    	if (candy == null) {
    		return false;
    	}
    	return PlayOnChange(candy.GetKind(), candy.GetColor());
    }

    public bool PlayOnChange(ItemKind itemKind, ColorKind colorKind)
    {
	    CandySoundMap c = GetSoundSetting(itemKind, colorKind);
	    if (c == null || c.uiSoundSettingChange == null) {
	    	return false;
	    }

	    c.uiSoundSettingChange.Play();
	    return true;
    }

    public bool PlayOnCollect(CandyObject candy)
    {
    	if (candy == null) {
    		return false;
    	}
    	return PlayOnCollect(candy.GetKind(), candy.GetColor());
    }

    public bool PlayOnCollect(ItemKind itemKind, ColorKind colorKind)
    {
	    CandySoundMap c = GetSoundSetting(itemKind, colorKind);
	    if (c == null || c.uiSoundSettingCollect == null) {
	    	return false;
	    }

	    c.uiSoundSettingCollect.Play();
	    return true;
    }
}
