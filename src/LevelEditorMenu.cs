/// <summary>
/// Editor menu entries, internal to the assembly and implicitly numbered from Help 0 to Publish 6.
/// </summary>
internal enum LevelEditorMenu
{
    Help,
    Quit,
    Create,
    Load,
    Edit,
	Play,
    Publish,
}
