using UnityEngine;

// Shows how much the player has of a resource (rubies or lives) on its label; GuiBase.UpdateAllResourceListeners has every one shown again.
public class ResourceLabel : MonoBehaviour, IResourcesListener
{
	public ResourceType resourceType;
	public UILabel label;

	void Start()
	{
		UpdateResources();
	}

	public void AddResourceListener()
	{
		enabled = true;
		UpdateResources();
	}

	public void RemoveResourceListener()
	{
		enabled = false;
	}

	// Unlimited lives show as such instead of their count
	public void UpdateResources()
	{
		switch (resourceType)
		{
			case ResourceType.Life:
				label.text = Wealth.HasUnlimitedLives() ? "unlimited" : Wealth.Get(WealthType.LIVES).ToString();
				break;
			case ResourceType.Ruby:
				label.text = Wealth.Get(WealthType.RUBIES).ToString();
				break;
		}
	}

	public void AnimateListener()
	{
		UpdateResources();
	}

	public ResourceType GetResourceType()
	{
		return resourceType;
	}
}
