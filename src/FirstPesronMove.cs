using UnityEngine;

public class FirstPesronMove : MonoBehaviour {


    bool collinder = false;
	public static float Vertical = 0;
    Transform m_camTransform;
    float camHeight = 2.0f; 
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void FixedUpdate() {

        camHeight = 2.0f;
        Vector3 v = transform.position;
        v.y += camHeight;

        // m_camTransform is never assigned here, so this needs it set before FixedUpdate runs.
        m_camTransform.position = v;

    }

}
