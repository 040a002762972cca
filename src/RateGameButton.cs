/// <summary>
/// Shows the button only if RateGamePopup reports that a popup exists, checked at Start, and opens
/// that popup on click.
/// </summary>
public class RateGameButton : SimpleButton
{
  internal void DefaultFill()
  {
  }

  private void Awake()
  {
    DefaultFill();
  }

  private void Start()
  {
    Sync();
  }

  private void SyncVisibility()
  {
    NGUITools.SetActiveSelf(gameObject, RateGamePopup.PopupExists());
  }

  private void OnClick()
  {
    RateGamePopup.ShowPopup(null);
  }

  protected override void Sync()
  {
    SyncVisibility();
  }
}
