/*
 * Drives the scene camera from touch input: one finger pans the camera and its target together,
 * two fingers pinch-zoom through the ZoomAmount property, and UI buttons call the fixed-step zoom
 * and reset methods. Defaults captured in Start are the baseline for zoom and for
 * CameraRestoration, so Start has to run before either is used. While the camera is perspective,
 * each change made through ZoomAmount also cross-fades the TextLayer1 and TextLayer2 label groups.
 * The floor-switch variant sets their alpha outright after MainScript finishes a load. Input is
 * ignored while a floor is loading.
 */
using UnityEngine;
using System.Collections;

public class MainCameraControl : MonoBehaviour {
   public string testSTR="910";  
	public Camera cameraObject;

	public GameObject targetObject;
	
	public float dragSpeed = 0.35f;
	/// <summary>
	/// Each pinch step adds or subtracts zoomSpeed*10 per frame, which is 2 at the default 0.2.
	/// </summary>
	public float zoomSpeed = 0.2f;
	public float maxZoomAmount = 100;
    private float x;
    private float y;
    private float zoomAmount;
    public float minZoomAmount;
    private float twistX;
    public float twistSpeed = 1;
    private float defaultFov =1;
    private Vector3 defaultPos=Vector3.zero;
	
	private Vector3 touchposition;
	
	private Vector3 targetDefaultPos=Vector3.zero;
	
	
	/// <summary>
	/// Finger positions from the last frame in which either pinch finger moved. They start at zero,
	/// so the first comparison of a new pinch is against the previous gesture's last positions or
	/// the origin.
	/// </summary>
	private Vector2 oldPosition1;
	private Vector2 oldPosition2;
	
	
	private float defaultOrthoSize;
	
	private Quaternion defaultRotation;

	/// <summary>
	/// Dot-product threshold for FingersMovedInOppositeDirections; for unit vectors, -0.7 means
	/// more than about 134 degrees apart.
	/// </summary>
	public float MinDOT = -0.7f;
	public float MinRotation = 10f;
	
	private Vector2 position1 = Vector2.zero;
	private Vector2 position2 = Vector2.zero;
		
	private Vector3 startPosition1 =  Vector2.zero;
	private Vector3 startPosition2 =  Vector2.zero;
	private Vector3 prePosition1 =  Vector2.zero;
	private Vector3 prePosition2 =  Vector2.zero;
	
	public enum ZoomFingerGestureEnum
	{
		NONE=0,
		ZOOM=1,
		ZOOMIN = 2,
		ZOOMOUT = 3,
		DRAG=4
		
	}
		
		
	public enum ZoomMethod
	{
		Position=0,
		FOV=1,
	}
	
	
	private static MainCameraControl instance;
	/// <summary>
	/// Finds and caches the first active instance on the first call, and returns null after logging
	/// if the scene has none.
	/// </summary>
	public static MainCameraControl GetInstance ()
    {
        if(null == instance) {
            instance = (MainCameraControl) FindObjectOfType(typeof(MainCameraControl));
            if (null == instance) {
                Debug.LogError("There needs to be one active MyClass script on a GameObject in your scene.");
            }
        }
        return instance;
    }

    public float ZoomAmount {
        get { 
            return zoomAmount; 
        }
        
        // Clamps to the range minZoomAmount to maxZoomAmount, then subtracts from the Start
        // default with a lower bound. For example, a default field of view of 60 with zoomAmount
        // 20 gives 40, while zoomAmount 80 still gives 5. Orthographic size is bounded at 10
        // instead.
        set {
            zoomAmount = Mathf.Clamp (value, minZoomAmount, maxZoomAmount);

			if (cameraObject.orthographic) {
					cameraObject.orthographicSize = Mathf.Max (defaultOrthoSize-zoomAmount, 10);				

			} else {
				cameraObject.fieldOfView= Mathf.Max (defaultFov-zoomAmount, 5);		
				// Only the perspective branch refreshes the text layers, because their choice
				// depends on fieldOfView.
				TextLayerSwitchDisplayZoom();
			}
        }
    }

    // Use this for initialization
	void Start ()
    {
        defaultPos = cameraObject.transform.position;
			defaultRotation = cameraObject.transform.rotation;
			defaultFov=cameraObject.fieldOfView;
			defaultOrthoSize = cameraObject.orthographicSize;
		// Keeps the camera across the LoadLevelAsync floor loads so the captured defaults stay
		// valid.
		DontDestroyOnLoad (cameraObject);
	}
		//摄像进行还原
		public void CameraRestoration(){
		// Writes the field rather than the property, so no clamping or text layer fade happens
		// here, and targetObject keeps any pan offset.
		zoomAmount=0;
		cameraObject.transform.rotation = defaultRotation;
		cameraObject.transform.position = defaultPos;
		cameraObject.fieldOfView=defaultFov;
		cameraObject.orthographicSize = defaultOrthoSize;
	}

	public void TextLayerSwitchDisplayZoom(){
		GameObject messages=GameObject.Find("TextLayer1");
		GameObject messages2=GameObject.Find("TextLayer2");

		float duration = 1f;
		
		// Does nothing unless both label groups exist in the scene.
		if (messages != null && null != messages2) {
						// t ping-pongs between 0 and 1 once per second, so each call moves the
						// alpha a time-varying fraction of the way. For example, alpha 1 heading
						// to 0 at t 0.25 becomes 0.75, and repeated calls converge on the target.
						float t = Mathf.PingPong (Time.time, duration) / duration;
						// Above 50 degrees (zoomed out), TextLayer1 fades out and TextLayer2 fades
						// in; at 50 or below, the reverse happens.
						if (cameraObject.fieldOfView > 50) {
								foreach (Transform child in messages.transform) {
										// Children without a renderer are treated as holders whose
										// first child carries a UILabel. The others fade their
										// material color.
										if (child.renderer == null) {
												UILabel text1 = child.GetChild (0).GetComponent<UILabel> ();
												
												Color from = text1.color; 
												Color to = text1.color;
												to.a = 0f;
												text1.color = Color.Lerp (from, to, t);
										} else {
												Color from = child.renderer.material.color;
												Color to = child.renderer.material.color;
												to.a = 0F;
												child.renderer.material.color = Color.Lerp (from, to, t);
										}
								}
								foreach (Transform child in messages2.transform) { 
										if (child.renderer == null) {
												UILabel text1 = child.GetChild (0).GetComponent<UILabel> ();
												
												Color from = text1.color; 
												Color to = text1.color;
												to.a = 1F;
												text1.color = Color.Lerp (from, to, t);
										} else {
												Color from = child.renderer.material.color;
												Color to = child.renderer.material.color;
												to.a = 1F;
												child.renderer.material.color = Color.Lerp (from, to, t);
										}
								}

						} else {
								foreach (Transform child in messages2.transform) { 
										if (child.renderer == null) {
												UILabel text1 = child.GetChild (0).GetComponent<UILabel> ();
												
												Color from = text1.color; 
												Color to = text1.color;
												to.a = 0F;
												text1.color = Color.Lerp (from, to, t);
										} else {
												Color from = child.renderer.material.color;
												Color to = child.renderer.material.color;
												to.a = 0F;
												child.renderer.material.color = Color.Lerp (from, to, t);
										}
								}
								foreach (Transform child in messages.transform) { 
										if (child.renderer == null) {
												UILabel text1 = child.GetChild (0).GetComponent<UILabel> ();
												
												Color from = text1.color; 
												Color to = text1.color;
												to.a = 1F;
												text1.color = Color.Lerp (from, to, t);
										} else {
												Color from = child.renderer.material.color;
												Color to = child.renderer.material.color;

												to.a = 1F;
												child.renderer.material.color = Color.Lerp (from, to, t);
										}
								}
						}
				}
	}



	
	/// <summary>
	///切换楼层
	/// </summary>
		public void TextLayerSwitchDisplayFloorSwitch(){
				GameObject messages=GameObject.Find("TextLayer1");
				GameObject messages2=GameObject.Find("TextLayer2");
				if (messages != null && null != messages2) {		
						// Same split as the zoom fade, but alpha is set straight to 0 or 1 so the
						// new floor shows the right layer at once.
						if (cameraObject.fieldOfView > 50) {
								foreach (Transform child in messages.transform) {
										if (child.renderer == null) {
												UILabel text1 = child.GetChild (0).GetComponent<UILabel> ();
												
												Color from = text1.color; 

												from.a = 0f;
												text1.color = from;
										} else {
												Color from = child.renderer.material.color;
	
												from.a = 0F;
												child.renderer.material.color = from;
										}
								}
								foreach (Transform child in messages2.transform) { 
										if (child.renderer == null) {
										UILabel text1 = child.GetChild(0).GetComponent<UILabel> ();	
										Color from = text1.color; 
								
										from.a = 1F;
										text1.color = from;
								} else {
										Color from = child.renderer.material.color;		
										from.a = 1F;
										child.renderer.material.color = from;
								}
						}
				
		} else {	
				foreach(Transform child in messages2.transform) { 
						if(child.renderer == null){
								UILabel text1 = child.GetChild(0).GetComponent<UILabel> ();
								
								Color from = text1.color; 

								from.a = 0F;
								text1.color = from;
						}else{
								Color from = child.renderer.material.color;

								from.a = 0F;
								child.renderer.material.color = from;
						}
				}	
				foreach(Transform child in messages.transform) { 
						if(child.renderer == null){
								UILabel text1 = child.GetChild(0).GetComponent<UILabel> ();
								
								Color from = text1.color; 

								from.a = 1F;
								text1.color = from;
						}else{
								Color from = child.renderer.material.color;

								from.a = 1F;
								child.renderer.material.color = from;
						}
				}
		}
}
	}	
	// Update is called once per frame
	void Update (){
		// Pan and pinch are suspended while MainScript shows the loading panel.
		if (MainScript.GetInstance ().GetIsLoadindFloor ()) {
						return;
				}
		if(Input.touchCount > 0){
			// On every frame with a touch, the first touch's position goes to GestureControl,
			// whether or not the finger moved.
			GestureControl.instance.TapEventHandler(Input.GetTouch(0).position);
		}
		if(Input.touchCount == 1){
			
			if(Input.GetTouch(0).phase == TouchPhase.Moved)
			{
				
				touchposition = Input.GetTouch(0).deltaPosition;
				// Pan speed scales with zoom. At fov 30 with a default of 60 the factor is 0.5, so
				// a 10-pixel drag moves 10*0.5*0.35 = 1.75 units.
				float zoomFactor = cameraObject.fieldOfView/defaultFov;
				// Camera and target move by the same amount in the target's local X and Z,
				// opposite to the finger, so their offset from each other is preserved.
				cameraObject.transform.Translate(-touchposition.x*zoomFactor*dragSpeed,0,-touchposition.y*zoomFactor*dragSpeed,targetObject.transform);
				
				targetObject.transform.Translate(-touchposition.x*zoomFactor*dragSpeed,0,-touchposition.y*zoomFactor*dragSpeed,targetObject.transform);
				
			}
			
			
			
		}
		
		
		
		
		if(Input.touchCount > 1)
		{	
			// A pinch is evaluated only on frames where at least one of the first two touches
			// moved.
			if(Input.GetTouch(0).phase ==TouchPhase.Moved || Input.GetTouch(1).phase ==TouchPhase.Moved)
			{
				

				Vector2 tempPosition1 = Input.GetTouch(0).position;
				
				Vector2 tempPosition2 = Input.GetTouch(1).position;
				
				switch(isEnlarge(oldPosition1, oldPosition2, tempPosition1, tempPosition2))
				{
					
				case ZoomFingerGestureEnum.ZOOMIN:
					
					
					
					if(ZoomAmount <= maxZoomAmount)
					{	
						ZoomAmount += zoomSpeed*10;
					}
					break;
				case ZoomFingerGestureEnum.ZOOMOUT:
					
					if(ZoomAmount >= minZoomAmount)
					{
						ZoomAmount -= zoomSpeed*10;
					
					}
					break;
					
				}
				
				
				oldPosition1 = tempPosition1;
				
				oldPosition2 = tempPosition2;
				

				
			}
			
			prePosition1 = Input.GetTouch(0).position;
			prePosition2 = Input.GetTouch(1).position;
			
		
			
		}
		
	}

	
	private ZoomFingerGestureEnum isEnlarge(Vector2 oP1,Vector2 oP2,Vector2 nP1,Vector2 nP2)
	{
		// Compares the finger distance before and after, with a 5-pixel dead zone. For example,
		// 100 to 108 is ZOOMIN, and 100 to 97 is NONE.
		float leng1 = Mathf.Sqrt((oP1.x-oP2.x)*(oP1.x-oP2.x)+(oP1.y-oP2.y)*(oP1.y-oP2.y));
		float leng2 = Mathf.Sqrt((nP1.x-nP2.x)*(nP1.x-nP2.x)+(nP1.y-nP2.y)*(nP1.y-nP2.y));
		if(5 < leng2 - leng1)
		{
			return ZoomFingerGestureEnum.ZOOMIN;
		}
		else if(5 < leng1 - leng2)
		{
			return ZoomFingerGestureEnum.ZOOMOUT;
		}
		else
		{
			return ZoomFingerGestureEnum.NONE;
		}
	}
	
	
	
	bool FingersMovedInOppositeDirections(Vector2 n1, Vector2 n2)
	{
		
		float dy = Vector2.Dot(n1, n2);
		
		return dy < MinDOT; //MinDOT
	}
	
	
	float SignedAngularGap(Vector2 p1, Vector2 p2, Vector2 refP1, Vector2 refP2)
	{
		// Direction normals.vector
		Vector2 normalizedSize = (p1 - p2).normalized;
		Vector2 refNormalizedSize = (refP1 - refP2).normalized;
		
		// Returns the angle in degrees from the reference finger axis to the current one, positive
		// counter-clockwise.
		return Mathf.Rad2Deg * SignedAngle(refNormalizedSize, normalizedSize);
	}
	
	float SignedAngle(Vector2 from, Vector2 to)
	{
		// The 2D cross product gives the sine and the dot product the cosine, so Atan2 yields the
		// signed angle in radians within (-pi, pi]. For example, from (1,0) to (0,1) gives pi/2.
		float sinPsi = from.x * to.y - from.y * to.x;
		return Mathf.Atan2(sinPsi, Vector2.Dot(from, to));
	}
	
	/// <summary>
	/// Applies one yaw step of rotateCount degrees at once, then waits 0.01 s before ending, so the
	/// rotation is not spread over time.
	/// </summary>
	IEnumerator RotateStory(float rotateCount) {
			float dt = Time.deltaTime;
			cameraObject.transform.eulerAngles += new Vector3(0,rotateCount,0);
		yield return new WaitForSeconds(0.01f);
	}

	/// <summary>
	/// Button zoom steps of 2 go through the property, so they are clamped and refresh the text
	/// layers.
	/// </summary>
	public void ZoomAmount_In()
	{
		ZoomAmount+= 2f;
	}

	public void ZoomAmount_Out()
	{
	
		ZoomAmount-= 2f;
	}
}
