/// <summary>
/// The panel states that GUIManager.showGUI switches between.
/// </summary>
public enum GUIStates
{
	OpenMenu,
	CloseMenu,
	Reset,
	DireKeyOpen,
	DireKeyClose
}
