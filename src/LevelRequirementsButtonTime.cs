/*
 * Sets up a level's time-gated unlock button after the base sync: once the requirement is met the
 * countdown is zeroed and the button shown, and until then it counts down and re-syncs.
 */
using UnityEngine;

public class LevelRequirementsButtonTime : LevelRequirementsButton {

	public CountDown timeCountdown;

	public override void DisableButton() {

	}

	public override void Sync(LevelConfigAbstract newCurrentLevelConfig) {
		base.Sync(newCurrentLevelConfig);

		if(levelRequirements.IsTime()) {
			if(levelRequirements.FitsTime(newCurrentLevelConfig.levelParameters.campaign, newCurrentLevelConfig.levelParameters.index)) {
				timeCountdown.SetTimer(0f, 1000);
				ShowAndEnableUnlockButton();
			}else{
				DisableUnlockButton();
				// Seconds left are the unlock time minus now, floored at zero: an unlock time of
				// 1000 with now at 940 gives 60.
				timeCountdown.SetTimer(Mathf.Max(0f, (float)(levelRequirements.GetTime(currentLevelConfig.levelParameters.campaign, currentLevelConfig.levelParameters.index) - Utils.GetUnixTime())));
				timeCountdown.SetSyncAction(ReSync);
				if(levelRequirements.Fits(newCurrentLevelConfig)) {
					DisableButton();
				}
			}
		}else{
			HideButton();
		}
	}
}
