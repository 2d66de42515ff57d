using UnityEngine;

public class FirstPesronMove : MonoBehaviour {


    bool collinder = false;
	public static float Vertical = 0;
    Transform m_camTransform;
    float camHeight = 2.0f; 
	// Use this for initialization
	void Start () {
		m_camTransform = transform.Find ("MainCamera_F");
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void FixedUpdate() {

        camHeight = 2.0f;
        Vector3 v = transform.position;
        v.y += camHeight;

        m_camTransform.position = v;

    }

}
