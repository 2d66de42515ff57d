/*
 * Moves and turns a CharacterController from static inputs that other scripts set. Each frame with
 * nonzero input, it drops the controller by gravity, pushes it forward by vertical, and yaws it by
 * horizontal.
 */
using UnityEngine;

public class FirstPersonRotateMove : MonoBehaviour {
    float horizontalSpeed = 90f;

    float verticalSpeed = 3;
	public static float vertical;
	
	public static float horizontal = 0;
    float m_gravity = 2.0f;
    Transform m_camTransform;
	// Use this for initialization

	void Start () {
        if (rigidbody) rigidbody.freezeRotation = true;
	}
	
	// Update is called once per frame
	void Update () {
        // With both inputs at zero, nothing moves, not even by gravity.
        if (vertical != 0 || horizontal != 0) {

            CharacterController cc = GetComponent<CharacterController>();
            float x = 0.0f;
            float z = 0.0f;

          
            z -= m_gravity * Time.deltaTime;
            // The local vector is (0, z, x). For example, vertical 1 in a 0.02 s frame gives 0.06
            // units forward.
            x += verticalSpeed * vertical * Time.deltaTime;

            Debug.Log("everytime zm = " + x);
            cc.Move(transform.TransformDirection(new Vector3(0, z, x)));

			float ff = Time.deltaTime;
			// For example, horizontal 1 turns 90 degrees per second, which is 1.8 degrees in a
			// 0.02 s frame.
			transform.Rotate(0, horizontal * horizontalSpeed * ff, 0);



        }
	}

	}
