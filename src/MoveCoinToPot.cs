/*
 * Added to a coin to glide it to target1 and then to target2 at moveSpeed units per second. On
 * arrival it drops the coin from the owner's destroyerList, plays a fall sound unless muted, and
 * removes only this component, leaving the coin in place.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MoveCoinToPot : MonoBehaviour {

    public float moveSpeed;
    public Vector3 target1;
    public Vector3 target2;

    public TPotControllerhARD controller;  

    
    public void Init(Vector3 t1,Vector3 t2,float speed,TPotControllerhARD owner)
    {
        controller = owner;
        target1 = t1;
        target2 = t2;
        moveSpeed = speed;
        StartCoroutine(MoveToPot());
    }
    
    IEnumerator MoveToPot()
    {
        // MoveTowards lands exactly on the target, so the equality test ends the loop.
        while(transform.position != target1)
        {
            transform.position = Vector3.MoveTowards(transform.position, target1, Time.deltaTime * moveSpeed);
            yield return null;
        }
        
        while (transform.position != target2)
        {
            transform.position = Vector3.MoveTowards(transform.position, target2, Time.deltaTime * moveSpeed);
            yield return null;
        }

        if(controller.destroyerList.Contains(gameObject))
        {
            controller.destroyerList.Remove(gameObject);
        }
		if (!Settings.isSoundMute) {
			GameObject go=Instantiate(Resources.Load<GameObject>("tpotcoinFall"));
			Destroy (go,go.GetComponent<AudioSource> ().clip.length);
		}

        Destroy(this);
    }
}
