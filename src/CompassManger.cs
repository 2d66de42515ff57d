using UnityEngine;

public class CompassManger : MonoBehaviour {
	
	public UISprite spridCompass;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		if(null != FirstPersonControl.GetInstance())
		{
			Quaternion personQ = FirstPersonControl.GetInstance().GetPersonRotation();
			// Y and Z are swapped and Y is negated so the visitor's turn about the world up axis
			// becomes a turn of the flat UI sprite.
			spridCompass.transform.rotation = new Quaternion(personQ.x,personQ.z,-personQ.y,personQ.w);
		}

		}
}
