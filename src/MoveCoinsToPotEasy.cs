/*
 * Single-leg version of the coin move: glides the coin to target at moveSpeed units per second,
 * removes it from the owner's destroyerList, plays the fall sound unless muted, then removes this
 * component.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MoveCoinsToPotEasy : MonoBehaviour {

    public float moveSpeed;
    public Vector3 target;

    public TPotControllerhARD controller;  

    
    public void Init(Vector3 t1,float speed,TPotControllerhARD owner)
    {
        controller = owner;
        target = t1;
        moveSpeed = speed;
        StartCoroutine(MoveToPot());
    }
    
    IEnumerator MoveToPot()
    {
        
        while (transform.position != target)
        {
            transform.position = Vector3.MoveTowards(transform.position, target, Time.deltaTime * moveSpeed);
            yield return null;
        }

        if(controller.destroyerList.Contains(gameObject))
        {
            controller.destroyerList.Remove(gameObject);
        }
		if (!Settings.isSoundMute) {
			GameObject go=Instantiate(Resources.Load<GameObject>("tpotcoinFall"));
			// The sound object is destroyed once its clip has had time to play.
			Destroy (go,go.GetComponent<AudioSource> ().clip.length);
		}

        Destroy(this);
    }
}
