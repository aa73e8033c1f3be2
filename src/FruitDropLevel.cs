/*
 * Drives one level prefab. On Start it registers itself as the controller's level, keeps only the
 * fruits that are active in the prefab and names them fruit_0, fruit_1 and so on. FruitFallStart
 * then picks distinct fruits at random and drops them one at a time straight down to the basket
 * row, using the controller's speed and delay. After the last fruit it shows the go and replay
 * buttons.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class FruitDropLevel : MyUtils {

	private FruitDropGameController gmc;



	[SerializeField]
	private List<GameObject> fruits, fruitsToFall, fallenFruits;

	[SerializeField]
	private GameObject fallingFruit;



	public float
			fruitFallSpeed = 5;

	public float scoreIncrement =5;


	public static FruitDropLevel T(GameObject g){

		return g.GetComponent<FruitDropLevel> ();

	}

	void Start(){


		transform.localScale = Vector3.one;
		transform.localPosition = Vector3.zero;


		gmc = FruitDropGameController.T;
		gmc.level = gameObject;

		//extracting fruits that are active in inspector
		List<GameObject> activeFruits = new List<GameObject> ();

		for(int i=0;i<fruits.Count;i++){

			if(fruits[i].activeSelf){

				activeFruits.Add(fruits[i]);
			}

		}

		fruits = new List<GameObject> (activeFruits);

	for (int i = 0; i < fruits.Count; i++) {

	
		fruits [i].name = "fruit_" + i.ToString ();

		}


	}



	//start FruitFall
	
	public void FruitFallStart(int count){
		StartCoroutine (StartFruitFallEnum (count));
		
		
	}



	private IEnumerator StartFruitFallEnum(int cnt){

		List<GameObject> remainingFruits = new List<GameObject> (fruits);
		
		fruitsToFall = new List<GameObject> ();
		
		Vector3 basketPos = FruitDropGameController.T.basketPositionItem.position;
		// Each pick is removed from remainingFruits so no fruit falls twice; cnt must not exceed
		// the number of active fruits.
		while (fruitsToFall.Count < cnt) {

			
			int pick = RandomNumber(0, remainingFruits.Count);
			fruitsToFall.Add(remainingFruits[pick]);
			remainingFruits.RemoveAt(pick);

			
		}
		
		fallenFruits = new List<GameObject> ();
		
		int nextIndex = 0;
		
		while (fallenFruits.Count < cnt) {
			
			
			GameObject g = fruitsToFall[nextIndex];
			
			g.transform.SetAsLastSibling ();
			
			
			
			Vector3 targetPos = Pos(g);
			targetPos.y = basketPos.y;
			
			fallingFruit = g;
			
			// Only y changes, so each fruit falls vertically; the sound plays on the frame it
			// reaches the basket row.
			while (Pos(g).y != basketPos.y) {
				
				g.transform.position = Vector3.MoveTowards(Pos(g),targetPos,Time.deltaTime * gmc.fruitFallSpeed);
				
				if(g.transform.position == targetPos){

					if(!Settings.isSoundMute){

						GameObject fallSound= Instantiate(Resources.Load<GameObject>("fruitFallSound"));
						Destroy(fallSound,fallSound.GetComponent<AudioSource>().clip.length);
						
						}

				} 

				
				yield return null;
			}
			
			fallenFruits.Add(g);

		


			nextIndex++;
			
			yield return new WaitForSeconds(gmc.fruitFallDelay);
		}
		
		// Both buttons appear only after the last fruit has landed and its delay has passed.
		gmc.gobtn.SetActive(true);

		gmc.replaybtn.SetActive (true);
		
	}
	
	private Vector3 Pos(GameObject go){
		
		return go.transform.position;
	}
	
	
	
	
	
}
