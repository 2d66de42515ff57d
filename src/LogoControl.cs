/*
 * Makes a logo face the camera named "MainCamera_T" on every physics step. ShakingLogo bounces it
 * and ResetLogo puts it back at its starting position.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LogoControl : MonoBehaviour {
	
	// Use this for initialization
	public Transform LogoTransform = null;
	Vector3 ResetLogoPosition;
	void Start () {
		LogoTransform = transform;
		ResetLogoPosition = transform.position;
	}
	
	void FixedUpdate () {
		// Looks the camera up by name on every physics step, so the logo only turns while that
		// object exists.
		transform.LookAt(GameObject.Find("MainCamera_T").transform);
	}

	
	public void ShakingLogo()
	{
		StartCoroutine("PlayStoryBoard");
	}
	
	/// <summary>
	/// Four bounces, each 10 steps up and 10 down by 1 unit with 0.02 s waits. That is about 0.4 s
	/// per bounce and ends at the starting height.
	/// </summary>
	IEnumerator PlayStoryBoard()
	{
		int i = 0;
		while (i < 4) {
			for (int y = 0; y < 10; y++) {         
				gameObject.transform.position += new Vector3 (0.0f, 1.0f, 0.0f);
				yield return new WaitForSeconds (0.02f);
			}
			for (int y = 0; y < 10; y++) {         
				gameObject.transform.position -= new Vector3 (0.0f, 1.0f, 0.0f);
				yield return new WaitForSeconds (0.02f);
			}
			i ++;
      }
  }
  
	public void ResetLogo()
	{
 		// Restores the position captured in Start, for example after the shake coroutine is
 		// stopped midway.
 		transform.position = ResetLogoPosition;
	}
}
