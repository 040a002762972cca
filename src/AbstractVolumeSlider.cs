/*
 * Keeps an NGUI progress bar and an optional toggle button in step with a volume that subclasses
 * store. Awake wires both controls' events and then syncs. Every click, slider change or enable
 * ends in Sync, which refreshes the icon and writes the stored volume back into the slider.
 */
using UnityEngine;

public abstract class AbstractVolumeSlider : MonoBehaviour
{
	public abstract UIProgressBar GetSlider();

	public abstract void SetSlider(UIProgressBar aSlider);

	public abstract UIButton GetToggleButton();

	protected abstract void ToggleVolume();

	protected abstract void SyncIcon();

	protected abstract void SetVolume(float volume);

	protected abstract float GetVolume();

	internal virtual void DefaultFill()
	{
		if (GetSlider() == null)
		{
			SetSlider(GetComponent<UIProgressBar>());
		}
	}

	private void Awake()
	{
		DefaultFill();
		if (GetToggleButton() != null)
		{
			EventDelegate.Set(GetToggleButton().onClick, delegate
			{
				ToggleVolume();
				Sync();
			});
		}
		if (GetSlider() != null)
		{
			EventDelegate.Set(GetSlider().onChange, OnVolumeChange);
		}
		Sync();
	}

	private void SyncVisibility()
	{
	}

	internal void Sync()
	{
		SyncVisibility();
		SyncIcon();
		SyncSliderValues();
	}

	private void OnEnable()
	{
		Sync();
	}

	private void SyncSliderValues()
	{
		if (GetSlider() != null)
		{
			GetSlider().value = GetVolume();
		}
	}

	private void OnVolumeChange()
	{
		// UIProgressBar.current is the bar whose onChange is firing, so the new value comes from
		// the control that sent the event.
		float value = UIProgressBar.current.value;
		SetVolume(value);
		Sync();
	}
}
