/*
 * Singleton that takes a place string whose first character is a floor digit. When that digit
 * differs from the current floor, it starts MainScript's floor load, places PersonControl at the
 * object named by the whole string and highlights the floor button. On every valid call it then
 * gives that object's position to PersonControl as the new target.
 */
using UnityEngine;


	public class Api : MonoBehaviour
	{
	private static Api instance = null;

		public int currentFloor = 1;
		public int mapFloor = 1;
		public int destinationFloor = 1;

		/// <summary>
		/// Finds the scene's Api on the first call and caches it. If none exists it logs an error
		/// and returns null.
		/// </summary>
		public static Api GetInstance ()
		{
				if (null == instance) {
						instance = (Api)FindObjectOfType (typeof(Api));
						if (null == instance) {
								Debug.LogError ("There needs to be one active MyClass script on a GameObject in your scene.");
						}
				}
		
				return instance;
		}



	// Use this for initialization
	void Start () {
		DontDestroyOnLoad (gameObject);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	
	public void terminalUpdateMyPlace (string Parameter)
	{
		char[] getFloor = Parameter.ToCharArray ();
		
		// Only the first character is read, so "3A01" gives floor 3. That character must be a
		// digit for int.Parse to succeed.
		destinationFloor = int.Parse(getFloor[0].ToString());
		
		// Floor 0 returns here before any state changes.
		if (destinationFloor <= 0 || destinationFloor > 9) {
			return;
		}
		
		
		if (destinationFloor != currentFloor) {
			currentFloor = destinationFloor;
			mapFloor = destinationFloor;
		    StartCoroutine(MainScript.GetInstance ().OnLoadFloor (destinationFloor, new Vector3()));
				
			GameObject myPlace = GameObject.Find (Parameter);
		
			if (null != myPlace) {
					PersonControl.GetInstance ().SetPersonPositon (myPlace.transform.position, currentFloor);
			}
					
			GUIManager.instance.SetButtonBackgrounColor (destinationFloor);
			 

		} 

		
		// This lookup runs on every valid call, so after a floor change the person is both placed
		// and given the same point as its target.
		GameObject myPlace1 = GameObject.Find (Parameter);
		
		if (null != myPlace1) {
			PersonControl.GetInstance ().UpdatePersonPositon(myPlace1.transform.position);
		}
		
	}


}
