/*
 * Singleton for the first-person body. Start persists it across loads and caches its transform and
 * CharacterController. It also puts the child camera one unit above it. SetPersonPositon teleports
 * the body, records its floor and target, and activates it. UpdatePersonPositon changes only the
 * target.
 */
using UnityEngine;

public class FirstPersonControl : MonoBehaviour
{
	

		private	Transform m_transform; 
		private	Transform m_camTransform; 
		private	float m_camHeight = 1.0f;   
		private	Vector3 m_camRot;   
		private	float m_gravity = 2.0f; 
		private	float m_movSpeed = 0.5f; 
		private	CharacterController m_ch ;
		/// <summary>
		/// Cached by GetInstance on first lookup. It stays null, with an error logged, if no
		/// FirstPersonControl exists.
		/// </summary>
		private	static FirstPersonControl instance = null;  
		public Vector3 PersonNavLocation = new Vector3 ();
	public bool isAgentStart = false;

	public GameObject Person = null;
		/// <summary>
		/// Read by FirstMainScript to decide whether personObject is shown on the loaded floor.
		/// </summary>
		public int PersonFloor = 1; 
		public static FirstPersonControl GetInstance ()
		{
				if (null == instance) {
						instance = (FirstPersonControl)FindObjectOfType (typeof(FirstPersonControl));
						if (null == instance) {
								Debug.LogError ("There needs to be one active MyClass script on a GameObject in your scene.");
						}
				}
		
				return instance;
		}
	   // Use this for initialization
		void Start ()
		{
          DontDestroyOnLoad (gameObject);
				m_transform = transform; 
				m_ch = GetComponent<CharacterController> (); 
				// Requires a child named MainCamera_F carrying a Camera. The camera copies the
				// body's rotation, and its Euler angles are stored in m_camRot.
				m_camTransform = transform.Find ("MainCamera_F").GetComponent<Camera> ().transform;
				Vector3 v = m_transform.position; 
				v.y += m_camHeight; 
				m_camTransform.position = v;
				m_camTransform.rotation = m_transform.rotation; 
				m_camRot = m_camTransform.eulerAngles;
		} 
		// Update is called once per frame
		void Update ()
		{ 
		}
		
		void FixedUpdate ()
		{ 
		}
		
		
		
		
		/// <summary>
		/// Must run after Start, because m_transform is only cached there.
		/// </summary>
		public void SetPersonPositon (Vector3 position, int floorID)
		{
				PersonFloor = floorID;
				m_transform.position = position;  
			PersonNavLocation = position;
				gameObject.SetActive (true);
		} 
		 
		/// <summary>
		/// Records the target only; the body does not move.
		/// </summary>
		public void UpdatePersonPositon (Vector3 position)
		{
			 
					PersonNavLocation = position; 
		}  
		public void SetIsEnable (bool isEnable)
		{
		this.enabled = isEnable;
		}

		public Vector3 GetPersonPositon ()
		{
		return m_transform.position;
		}
	
		public Quaternion GetPersonRotation ()
		{
		return m_transform.rotation;
		}
}
