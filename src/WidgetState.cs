/// <summary>
/// The visual states a widget can show, from normal to disabled.
/// </summary>
public enum WidgetState
{
  Normal = 0,
  Hover = 1,
  Pressed = 2,
  Disabled = 3,
}
