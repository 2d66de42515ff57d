// Stand-in for the NGUI widgets that the scripts in src/ use: widgets with a colour, labels,
// sprites, panels, atlases and image buttons. Nothing is drawn; NGUI's clicks reach the scripts as
// the OnClick message (GameObject.SendMessage).
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = new Color(1, 1, 1, 1);
}

public class UILabel : UIWidget
{
	public string text;
}

public class UISprite : UIWidget { }

public class UIPanel : MonoBehaviour { }

public class UIAtlas : MonoBehaviour
{
	public class Sprite
	{
		public string name;
	}

	public List<Sprite> spriteList = new List<Sprite>();
}

public class UIImageButton : MonoBehaviour
{
	public string normalSprite;
}
