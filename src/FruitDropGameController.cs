/*
 * Runs one round of the fruit drop game: it sets per-level fall timing and fruit counts, spawns a
 * level prefab, and scores the player's basket taps against the order in which fruits fell. Awake
 * must run first, because it stores this object in the static holder that T and FruitDropLevel use
 * to reach the controller. The spawned FruitDropLevel registers itself in level and drops the
 * fruits. Basket clicks arrive through OnBasketClick, and after the last expected tap
 * CheckAnswersEnum replays the fall, marks answers, scores and shows the result dialog. Next or
 * retry resets the baskets, destroys the level and builds another.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using System;

public class FruitDropGameController : MyUtils
{

	void Awake(){



		// gameMode is static, so it keeps the mode chosen on the home screen and is read by
		// CreateLevel and ScoreOnRightClick.
		gameMode = HOME.selectedGameMode;

		OnAllFruitsFallenCallbacks = new List<Action> ();
		
		holder = gameObject;

		GetBtn (homebtn).onClick.AddListener (() => {
			
			OnHomeClicked ();
			
		});

		GetBtn (gobtn).onClick.AddListener (() => {
			
			OnGoButtonClicked ();
			
		});

		GetBtn (backbtn).onClick.AddListener (() => {
			
			OnBackButtonClicked ();
			
		});

		GetBtn (replaybtn).onClick.AddListener (() => {
			
			DoReplay ();
			
		});


		// Easy levels run 1 to 3 and the other mode's levels run 4 to 8, matching the branches in
		// CreateLevel.
		if (gameMode == GAMEMODE.EASY){
			LevelNumber = 1;
		}
		else{
			LevelNumber = 4;
		}

	}



	#region callback of scene htat fires when all fruits fell and baskets clickable
	[HideInInspector]
	public List<Action> OnAllFruitsFallenCallbacks;

	/// <summary>
	/// Gives 5 points per right tap in easy mode and 10 otherwise, the same values CreateLevel puts
	/// in scoreIncrement.
	/// </summary>
	public int ScoreOnRightClick{


		get{ 
			
			return (gameMode == GAMEMODE.EASY ? 5 : 10);

		}
	}
	#endregion callback of scene may be .. like telling animator 'OnAllFruitsFallen

	[HideInInspector]

	public float fruitFallDelay = 1;

	public float
			fruitFallSpeed = 5; 

	public float scoreIncrement = 5;

	[HideInInspector]
	public Transform basketPositionItem;



	[HideInInspector]
	public int LevelNumber = 1;

	public int fruitCountsToFall = 3;

	[HideInInspector]
	public List<GameObject>
			baskets,
			basketsContainsFruits,
			fallenFruits,
			clickedBaskets;

	/// <summary>
	/// Index of the latest tap; -1 means no tap yet, so the first tap becomes 0 and lines up with
	/// basketsContainsFruits[0].
	/// </summary>
	[HideInInspector]
	public int tapCounter = -1;

	[HideInInspector]
	public GameObject 
			helpScreen,
			tapScreen,
			level,
			backbtn,
			homebtn,
			replaybtn,
			gobtn,
			checkAnswersText,
            gameFailPassHeadingtxt,
			nextorretrybtntext,
			nextorRetrybtn,
			gameDoneDialog,
			gameovermsgtext
			;



	[HideInInspector]
	public GameObject scorepointsobj,accuracyobj;
	[HideInInspector]
	public GameObject scorePointsTxt,accuracytxt;
	private static GameObject holder;
	public List<GameObject> rightCheckBoxes;

	public float score;

	/// <summary>
	/// returns no.of Right answers user tapped
	/// </summary>
	/// <returns>The count.</returns>
	public int RightAnsCount(){

		int counter = 0;

		// Only active check boxes count, so the result reflects whichever marks are shown at the
		// moment of the call, e.g. 2 active out of 3 gives 2.
		for (int i = 0; i < rightCheckBoxes.Count; i++) {
			
			if (rightCheckBoxes[i].activeSelf) {
				
				counter++;
				
			}
			
		}

		return counter;

	}

	/// <summary>
	/// on next button get tapped
	/// </summary>
	public void OnClickNextOrRetry(){


		ADM.HideBanner ();
		
		// Full marks mean every fruit was tapped right, e.g. easy level 1 has 3 fruits at 5
		// points, so only a score of 15 advances; anything less retries the same layout.
		float targetMaxScore = fruitCountsToFall * scoreIncrement;

		if (score == targetMaxScore) {

			OnNextGameStartClicked ();

		} else {

			
			OnRetryCurrentGameClicked ();

			
		}

		
	}

	[HideInInspector]
	public int replayCounter;


	/// <summary>
	/// Looks the component up on the static holder on every call; holder is null until Awake has
	/// run.
	/// </summary>
	public static FruitDropGameController  T {

		get{ 
			return holder.GetComponent<FruitDropGameController>();
		}
	}



	public static GAMEMODE gameMode;
    private GameObject levelPref;
	public GameObject bgmusic;

	void Start () {

		bgmusic.SetActive (!Settings.isMusicMute);

		CreateLevel (false);

		ADM.ShowBanner ();

	}

	void CreateLevel(bool isRetry){

		
		if (gameMode == GAMEMODE.EASY) {

			// A retry keeps the loaded prefab so the same layout comes back; a new game or next
			// level picks another random prefab.
			if (levelPref == null || !isRetry) {
				levelPref = Resources.Load<GameObject>("FruitDropLevels/Level"+RandomNumber(1,4));
			}  

			// Each level sets fall delay, speed, points per right tap and fruit count; a
			// LevelNumber outside the listed ones keeps the previous values.
			if (LevelNumber == 1) {
				
				fruitFallDelay = .7f;
				fruitFallSpeed = 7; 
				scoreIncrement = 5;
				fruitCountsToFall=3;
				
			} else if (LevelNumber == 2) {
				
				fruitFallDelay = .6f;
				fruitFallSpeed = 7; 
				scoreIncrement = 5;
				fruitCountsToFall=4;
				
			} else if (LevelNumber == 3) {
				
				fruitFallDelay = .6f;
				fruitFallSpeed = 8; 
				scoreIncrement = 5;
				fruitCountsToFall=5;
				
			}
			
		} else {

			if (levelPref == null || !isRetry) {
				levelPref = Resources.Load<GameObject>("FruitDropLevels/Level"+RandomNumber(3,6));
			} 

            // Harder levels shorten the delay and speed up the fall, e.g. level 8 drops 10 fruits
            // at speed 12 with 0.3 s between them, for a full score of 100.
            if (LevelNumber == 4) {

                fruitFallDelay = .7f;
                fruitFallSpeed = 8; 
                scoreIncrement = 10;
                fruitCountsToFall=6;

            } else if(LevelNumber == 5) {

                fruitFallDelay = .6f;
                fruitFallSpeed = 9; 
                scoreIncrement = 10;
                fruitCountsToFall=7;

            }else if(LevelNumber == 6) {

                fruitFallDelay = .5f;
                fruitFallSpeed = 10; 
                scoreIncrement = 10;
                fruitCountsToFall=8;

            }else if(LevelNumber == 7) {

                fruitFallDelay = .4f;
                fruitFallSpeed = 11; 
                scoreIncrement = 10;
                fruitCountsToFall=9;

            }else if(LevelNumber == 8) {

                fruitFallDelay = .3f;
                fruitFallSpeed = 12; 
                scoreIncrement = 10;
                fruitCountsToFall=10;

            }



			
		}
        // The new level's FruitDropLevel.Start sets the level field to itself, and ResetBaskets
        // later destroys it.
        Instantiate(levelPref);
	}

	// when clicked either on next game button or continue playing current game button 
	public void OnNextGameStartClicked(){


		// Levels stop rising at 3 in easy mode and at 8 otherwise, so winning the last level
		// replays it with a fresh random prefab.
		if (HOME.selectedGameMode == GAMEMODE.EASY) {

			ResetBaskets();

			if (LevelNumber < 3) {

				LevelNumber++;

			} 

			levelPref = null;

			// The tap screen comes back so the fall starts only when the player taps, through
			// TappedOnScreenToStartGame.
			tapScreen.SetActive (true);
			CreateLevel (false);
			
		} else {

			ResetBaskets();

			if (LevelNumber < 8) {
				
				LevelNumber++;
				
			} 
			
			levelPref = null;
			
			tapScreen.SetActive (true);
			CreateLevel (false);

		}

	}

	// when clicked RETRY game to play to Target Score.
	public void OnRetryCurrentGameClicked(){


		ResetBaskets();

		
		tapScreen.SetActive (true);
		// Passing true keeps levelPref, so the player retries the same layout with the same level
		// settings.
		CreateLevel (true);
	}


	public void ResetBaskets(){

		
		// tapCounter returns to -1 so the next first tap is index 0 again.
		tapCounter=-1;
		score = 0;
		
		for(int i=0;i<baskets.Count;i++){
			
			baskets[i].GetComponent<Basket>().Reset();
			
		}
		
		basketsContainsFruits.Clear ();
		clickedBaskets.Clear ();
		fallenFruits.Clear ();
		scorepointsobj.SetActive (false);
		accuracyobj.SetActive (false);
		gameDoneDialog.SetActive (false);

		// Destroys the current level instance; CreateLevel then spawns a new one, which registers
		// itself in level.
		Destroy (level);

	}

	public void StartLevel(){
		
		
	}

	//start fruit fall
	public void TappedOnScreenToStartGame(){

		ADM.HideBanner ();

		// Asks the current level to drop fruitCountsToFall fruits; level must already have been
		// set by that level's Start.
		FruitDropLevel.T (level).FruitFallStart (fruitCountsToFall);

	}

	//HOME

	void OnHomeClicked(){

	}


	public void OnGoButtonClicked(){

		replaybtn.SetActive (false);
		gobtn.SetActive (false);


		// Runs every registered callback in list order and skips null entries; a null or empty
		// list does nothing.
		if (OnAllFruitsFallenCallbacks != null && OnAllFruitsFallenCallbacks.Count > 0) {

			for (int i = 0; i < OnAllFruitsFallenCallbacks.Count; i++) {

				if (OnAllFruitsFallenCallbacks [i] != null) {

					OnAllFruitsFallenCallbacks [i] ();

				}

			}

		}

	}


	//BACK BUTTON

	public void OnBackButtonClicked(){


		// Undoes the newest tap: clickedBaskets works as a stack, so taps are removed in reverse
		// order and tapCounter steps back to match.
		if (clickedBaskets.Count > 0) {

			

			score-=scoreIncrement;
			tapCounter--;
			
			GameObject lastBasket = clickedBaskets [clickedBaskets.Count - 1];
			
			
			clickedBaskets.RemoveAt (clickedBaskets.Count - 1);


			lastBasket.GetComponent<Basket>().OnBackPressed ();


		// Once no taps remain there is nothing to undo, so the back button is hidden.
		if (clickedBaskets.Count == 0) {

			backbtn.SetActive (false);

		}



		}
		
		
		
	}

	public void OnReplayClicked(){
		replayCounter++;
		replaybtn.SetActive (false);
		
	}
	
	//internal function

	void DoReplay(){
		
		
		gobtn.SetActive (false);

		replaybtn.SetActive (false);
		// FruitFallReplay shows the go button again once all fruits have fallen.
		StartCoroutine (FruitFallReplay ());

	}

	//on basket click
	public void OnBasketClick(Basket bsk){

		

		// Recording the basket lets the back button undo taps and lets CheckAnswersEnum pair the
		// i-th tap with the i-th fallen fruit.
		clickedBaskets.Add (bsk.gameObject);
			
			tapCounter++;

		// The label keeps this basket's 1-based tap numbers, e.g. a basket tapped second and
		// fourth shows 2, 4.
		if (Txt (bsk.tapIndexText).text == string.Empty) {

			Txt (bsk.tapIndexText).text = (tapCounter + 1).ToString ();

		} else {
			
			Txt (bsk.tapIndexText).text += ", " + (tapCounter + 1).ToString ();

		}


		//click count always 2 max
		
		if (bsk.clickCounter < 2) {

				// clickCounter is capped at 2, so one basket can take at most two taps; its button
				// is disabled once it reaches 2.
				bsk.clickCounter++;

			} 
			
			
			if(bsk.clickCounter < 2) {
				
				GetBtn (bsk.gameObject).enabled = true;
				
			}
			
			else if(bsk.clickCounter == 2){
				
				GetBtn (bsk.gameObject).enabled = false;
				
			}
		
			
			bool isRightClick=false;

			// A tap is right when this basket is the one the fruit at the same position fell into,
			// e.g. the third tap (tapCounter 2) must hit basketsContainsFruits[2].
			if(basketsContainsFruits.Contains(bsk.gameObject) && basketsContainsFruits[tapCounter].Equals(bsk.gameObject)){
				
				isRightClick=true;
				
			}
			
			
			bsk.OnRightOrWrongClicked(isRightClick);
			// This is the running score; CheckAnswersEnum later recomputes it from the shown check
			// marks.
			score+=(isRightClick?scoreIncrement:0);


		if (!isRightClick) {
			
			Debug.Break ();
			
		}
		
		
		// With 3 fruits, the third tap leaves tapCounter at 2, which ends input: all baskets are
		// disabled and answer checking starts.
		if (tapCounter == fruitCountsToFall - 1) {


			checkAnswersText.SetActive (true);
			
			//deactivate clicks on baskets

			for(int i=0;i<baskets.Count;i++){

				GetBtn (baskets[i]).enabled = false;

			}

			StartCoroutine (CheckAnswersEnum());
			
		}
		
	}



	private IEnumerator FruitFallReplay(){

		// Reposition is called on every fruit before any of them moves. The second loop calls it
		// again for each fruit and uses the returned position, with y set to the basket row, as
		// that fruit's drop target.
		if (fallenFruits != null && fallenFruits.Count > 0) {
			
			
			
			for (int i = 0; i < fallenFruits.Count; i++) {
				
				if (fallenFruits [i] != null) {
					
					fallenFruits[i].GetComponent<FallingFruit>().Reposition ();
					
					
					
				}
				
			}
			
			for (int i = 0; i < fallenFruits.Count; i++) {
				
				
				if (fallenFruits [i] != null) {
					

					
					Vector3 tpos = (fallenFruits[i].GetComponent<FallingFruit>().Reposition ());
					
					
					tpos.y = basketPositionItem.position.y;
					
					fallenFruits [i].transform.SetAsLastSibling ();
					
					
					// MoveTowards lands exactly on the target, so the exact comparison ends the
					// loop; each step covers fruitFallSpeed units per second of frame time.
					while (fallenFruits [i].transform.position != tpos) {
						
						fallenFruits [i].transform.position = Vector3.MoveTowards (fallenFruits [i].transform.position, tpos, Time.deltaTime * fruitFallSpeed);
						yield return null;
						
						
					}



					if(!Settings.isSoundMute){

						

						GameObject fallSound= Instantiate(Resources.Load<GameObject>("fruitFallSound"));

						// The sound object is destroyed after its clip length, so each drop leaves
						// no lasting object.
						Destroy(fallSound,fallSound.GetComponent<AudioSource>().clip.length);
						
						
					}

					
					yield return new WaitForSeconds (fruitFallDelay);
				}
				
			}
			
			
		}


		gobtn.SetActive (true);

		
	}



	private IEnumerator CheckAnswersEnum(){

		
		// Back is hidden so taps can't be undone while answers are being shown.
		backbtn.SetActive (false);

		


			yield return new WaitForSeconds (1.5f);

			checkAnswersText.SetActive (false);


		if (fallenFruits != null && fallenFruits.Count > 0) {



			for (int i = 0; i < fallenFruits.Count; i++) {
				
				if (fallenFruits [i] != null) {
					
					fallenFruits[i].GetComponent<FallingFruit>().Reposition ();
					
					
					
				}
				
			}

			for (int i = 0; i < fallenFruits.Count; i++) {


				if (fallenFruits [i] != null) {
					
					

					
					Vector3 tpos = (fallenFruits[i].GetComponent<FallingFruit>().Reposition ());
					
					
					tpos.y = basketPositionItem.position.y;
					
					fallenFruits [i].transform.SetAsLastSibling ();
					
					
					while (fallenFruits [i].transform.position != tpos) {
						
						// Checking uses a fixed speed of 10, not the level's fruitFallSpeed.
						fallenFruits [i].transform.position = Vector3.MoveTowards (fallenFruits [i].transform.position, tpos, Time.deltaTime * 10);
						yield return null;
						
						
					}

					
					
					if(!Settings.isSoundMute){

						GameObject fallSound= Instantiate(Resources.Load<GameObject>("fruitFallSound"));
						Destroy(fallSound,fallSound.GetComponent<AudioSource>().clip.length);
						
						}
					


					// Pairs fruit i with the i-th tapped basket, so clickedBaskets needs at least
					// as many entries as fallenFruits; taps end at fruitCountsToFall.
					clickedBaskets[i].GetComponent<Basket> ().EnableCheckMarks ();

					
					yield return new WaitForSeconds (.4f);
				}

			}
			

		}



		
		// The final score comes from the active check boxes and replaces the running score, e.g. 2
		// right at 10 points gives 20.
		score = scoreIncrement*RightAnsCount ();

		float targetScore = fruitCountsToFall * scoreIncrement;
		// Accuracy is a percentage of the full score, e.g. 20 of 30 gives 66.666… before
		// Round(...,2).
		float accuracy = Round ((100F * (score / (targetScore))),2);

		Txt (scorePointsTxt).text = ((int)score).ToString ();
		Txt (accuracytxt).text = (accuracy).ToString () + "%";

		

		scorepointsobj.SetActive (true);
		accuracyobj.SetActive (true);


        bool haswon = true;
        // Only a full score counts as a win; the dialog texts come from Translater by index.
        if (score == targetScore) {
            // show U WIN screen
            Txt(gameFailPassHeadingtxt).text = Translater.TransLate(7);

			Txt(gameovermsgtext).text = Translater.TransLate(30) +" " + ((int)score).ToString () + " " +Translater.TransLate(31);

            Txt(nextorretrybtntext).text = Translater.TransLate(32);


		} else {

			
            haswon = false;
            // show RETRY screen
            Txt(gameFailPassHeadingtxt).text ="Opps!";
            Txt(gameovermsgtext).text = Translater.TransLate(26);
            Txt(nextorretrybtntext).text = Translater.TransLate(27);

		}

		// Sends the integer score, accuracy and win flag before the dialog opens.
		ScoreSender.SendScore ((int)score, 0, accuracy, haswon);
        gameDoneDialog.SetActive (true);


		ADM.ShowBanner ();

	}




}
