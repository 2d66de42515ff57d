/*
 * Fades a mesh's green colour. Setting timer above 0 shows it opaque. Once timer drops below 0,
 * alpha falls over about 2.55 seconds.
 */
using UnityEngine;

public class ColorTimer : MonoBehaviour {
	 public float timer = -100;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (timer < 0) {

						// initialization material
						Material mat = (this.gameObject.GetComponent<MeshRenderer> ()).material;

						float temp = timer * 100;
			 
						// For example, timer -1 gives temp -100 and alpha 155. Below timer -2.55
						// the colour stays fully transparent.
						if (temp < -255) {
						if (mat.color.r != 0) {
								mat.color = new Color32 (0, 255, 76, 0);
						}														
						} else {
								mat.color = new Color32 (0, 255, 76, (byte)(255 + temp));						
						}

				} else if (timer > 0 && timer <= 1) {

						Material mat = (this.gameObject.GetComponent<MeshRenderer> ()).material;
						mat.color = new Color32 (0, 255, 76, 255);					
				}


				timer -= Time.deltaTime;
		
	
	}
}
