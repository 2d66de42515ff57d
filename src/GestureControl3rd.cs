/*
 * Handles a tap at a screen position by raycasting through the ScreenRaycaster on the same object.
 * If the ray hits an object whose tag is not in the switch, the menu is closed through GUIManager.
 */
using UnityEngine;

public class GestureControl3rd : MonoBehaviour 
{

	// Use this for initialization
	void Start ()
    {
	
	}

	// Update is called once per frame
	void Update () 
    {

    }

   

    public void TapEventHandler(Vector3 position)
    {
        // The component is looked up on every tap, so a ScreenRaycaster must sit on this same
        // GameObject.
        ScreenRaycaster screenRaycaster = GetComponent<ScreenRaycaster>();
        RaycastHit hit;

        if (screenRaycaster.Raycast(position, out hit))
        {
            GameObject touchedObject = hit.collider.gameObject;
            Debug.Log(touchedObject.name);
            // Shop, Detail, Floor, Button and Character Controls tags fall through with no action;
            // only an unlisted tag reaches the default case.
            switch (touchedObject.tag)
            {
                case "Shop":
                    break;
                case "Detail":
                    break;
                case "Floor":
                    break;
                case "Button":
                    break;
                case "Character Controls":
                    break;
                default:
                    GUIManager.instance.showGUI(GUIStates.CloseMenu);
                    break;
                    
            }
        }
        else
        {
           
        }
    }
}
