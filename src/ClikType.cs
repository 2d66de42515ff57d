/// <summary>
/// What a GUI button does when clicked. Floor_1 to Floor_9 are the floor numbers that
/// GUIManager.SetButtonBackgrounColor takes. No member is 0, the value of a button whose type was
/// never set.
/// </summary>
public enum ClikType
{
	OpenMenu = 10,
	CloseMenu,
	Reset,
	Floor_One,
	Floor_Two,
	Floor_Three,
	Floor_Four,
	Floor_Five,
	Floor_Six,
	Floor_Seven,
	Floor_Agient,
	Floor_Night,
	MyPlace,
	ZoomIn,
	ZoomOut,
	FindWashRoom,
	FindLift,
	Floor_1 = 1,
	Floor_2,
	Floor_3,
	Floor_4,
	Floor_5,
	Floor_6,
	Floor_7,
	Floor_8,
	Floor_9
}
