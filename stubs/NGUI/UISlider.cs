// Stands in for NGUI's UISlider (a progress bar the player can drag; the value behaves as UIProgressBar's).
public class UISlider : UIProgressBar
{
}
