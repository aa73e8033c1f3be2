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
		List<GameObject> tmp = new List<GameObject> ();

		for(int i=0;i<fruits.Count;i++){

			if(fruits[i].activeSelf){

				tmp.Add(fruits[i]);
			}

		}

		fruits = new List<GameObject> (tmp);

	for (int i = 0; i < fruits.Count; i++) {

	
		fruits [i].name = "fruit_" + i.ToString ();

		}


	}



	//start FruitFall
	
	public void FruitFallStart(int count){
		StartCoroutine (StartFruitFallEnum (count));
		
		
	}



	private IEnumerator StartFruitFallEnum(int cnt){

		List<GameObject> tmpList = new List<GameObject> (fruits);
		
		fruitsToFall = new List<GameObject> ();
		
		Vector3 basketPos = FruitDropGameController.T.basketPositionItem.position;
		while (fruitsToFall.Count < cnt) {

			
			int tmpindx = RandomNumber(0, tmpList.Count);
			fruitsToFall.Add(tmpList[tmpindx]);
			tmpList.RemoveAt(tmpindx);

			
		}
		
		fallenFruits = new List<GameObject> ();
		
		int tmpindxx = 0;
		
		while (fallenFruits.Count < cnt) {
			
			
			GameObject g = fruitsToFall[tmpindxx];
			
			g.transform.SetAsLastSibling ();
			
			
			
			Vector3 Tpos = Pos(g);
			Tpos.y = basketPos.y;
			
			fallingFruit = g;
			
			while (Pos(g).y != basketPos.y) {
				
				g.transform.position = Vector3.MoveTowards(Pos(g),Tpos,Time.deltaTime * gmc.fruitFallSpeed);
				
				if(g.transform.position == Tpos){

					if(!Settings.isSoundMute){

						GameObject gs= Instantiate(Resources.Load<GameObject>("fruitFallSound"));
						Destroy(gs,gs.GetComponent<AudioSource>().clip.length);
						
						}

				} 

				
				yield return null;
			}
			
			fallenFruits.Add(g);

		


			tmpindxx++;
			
			yield return new WaitForSeconds(gmc.fruitFallDelay);
		}
		
		gmc.gobtn.SetActive(true);

		gmc.replaybtn.SetActive (true);
		
	}
	
	private Vector3 Pos(GameObject gmp){
		
		return gmp.transform.position;
	}
	
	
	
	
	
}
