/*
 * Base class for objects moved by the pointer. MobileEvents turns mouse input into MDown, MDrag
 * and MUp calls, which subclasses override. It has no Update of its own, so a subclass has to call
 * MobileEvents every frame.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using LitJson;
using UnityEngine.UI;

public class Dragger : MonoBehaviour
{
	public Camera cam;
	public CoinsGrideCreater coinCreater;

	bool isDown;

	protected void MobileEvents()
	{
		if (cam != null)
		{
			if (Input.GetMouseButtonDown(0))
			{
				Ray ray = cam.ScreenPointToRay(Input.mousePosition);
				RaycastHit hit;
                // A drag starts only on a 3D physics hit on this object within 100 units.
                if (Physics.Raycast(ray, out hit, 100) && hit.transform.Equals(this.transform))
				{
					isDown = true;
					MDown();
				}

			}
			else if (Input.GetMouseButtonUp(0) && isDown)
			{
				isDown = false;
				MUp();
			}

			// This also runs on the press frame, so MDrag follows MDown right away.
			if (Input.GetMouseButton(0) && isDown)
			{	
				MDrag();
			}

		}
	}

	protected virtual void MDown()
	{

	}

	protected virtual void MUp()
	{

	}

	protected virtual void MDrag()
	{

	}
}
