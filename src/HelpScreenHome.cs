/*
 * Spawns the home help prefab from Resources; closing destroys that instance.
 */
using UnityEngine;

public class HelpScreenHome : MonoBehaviour {

 

	public static void Open(){

	
		Instantiate (Resources.Load<GameObject> ("HelpScreenHome"));


	}

	public void Closehelp(){

	

		Destroy (gameObject);

	}

}
