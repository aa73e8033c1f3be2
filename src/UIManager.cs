/*
 * Declares a MonoBehaviour whose Start and Update are empty, so attaching it changes nothing at
 * run time.
 */
using UnityEngine;

public class UIManager : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
