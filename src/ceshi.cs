/*
 * On click, swaps the button's normal sprite to the third sprite in the atlas list, so the atlas
 * needs at least three sprites, and makes the label opaque white.
 */
using UnityEngine;

public class ceshi : MonoBehaviour
{
    public UIImageButton btn;
    public UILabel imageBtnLable;
    public UIAtlas atlas;

    // Update is called once per frame
    void Update()
    {

    }

    void OnClick()
    {
        btn.normalSprite = atlas.spriteList[2].name;
        imageBtnLable.color = new Color(1, 1, 1, 1);
    }
}
