/*
 * Empty MonoBehaviour: its constructor, Start and Update do nothing.
 */
using UnityEngine;

public class InfiniteRunnerStarterPackUtility : MonoBehaviour
{

		public InfiniteRunnerStarterPackUtility ()
		{
		}
  
		void Start ()
		{

		}
  
		void Update ()
		{

		}

}
