/*
 * Runs the easy coin-pot round: builds a 5×5 coin grid whose five columns have distinct sums and
 * shows one of those sums as the target. After a 60-second timer starts, the player moves the
 * dragged pot under a column and double-clicks it. The double-click handler stops the timer and
 * compares the pot's position index with the target column's index. A coroutine then flashes the
 * right column, drops the chosen column's coins, shows the result panel and submits the score. The
 * static tryAgain flag carries a retry across the scene reload, so Start skips the tap screen.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class TPotControllerEasy:MyUtils {
    
	/// <summary>
	/// Static so it survives the scene reload in OnRetryOrNextClicked; Start reads it and clears
	/// it.
	/// </summary>
	public static bool tryAgain=false;
	public GameObject[,] gridCoins;
	public List<int> columSums;
	/// <summary>
	/// One list per grid column, five coin values each, in the same order as columSums.
	/// </summary>
	public List<List<int>> ColumnNumbers;
	public List<Sprite> coinImages;
	public List<GameObject> gridRows;
	public List<GameObject> createdCoins;
	public List<GameObject> bottomPotPositionObj;
	public GameObject timer;
	public GameObject coinPref;
	public GameObject bgSound;

	public GameObject gameOverpannel;
	public GameObject gameOvermsgtxt;
	public GameObject gameOverHeadingtxt;
	public GameObject tapscreen;

	public GameObject headingText;

	public GameObject potobj;

	public GameObject grideCreater;
	public GameObject dragginPot;
	public GameObject gridecreater;

	/// <summary>
	/// Builds a new list on every read, so CreateGride can remove drawn values from its copy
	/// without affecting later draws.
	/// </summary>
	public List<int> CoinPoints{get{return new List<int>(new int[]{1,5,20,25,50,100});}}
	public int targetNumberToFind;
	public float finishedTime;
	public GameObject bgimage;

	/// <summary>
	/// Each column draws five of the six coin values without repeats, so its sum is 201 minus the
	/// one value left out; leaving out 20 gives 181. Only six sums are possible (200, 196, 181,
	/// 176, 151, 101), so the loop keeps drawing until it has five different ones. Assumes
	/// columSums starts empty so its indexes line up with ColumnNumbers.
	/// </summary>
	public void CreateGride(){
		ColumnNumbers=new List<List<int>>();
		gridCoins=new GameObject[5,5];
		while(columSums.Count<5){
			List<int> columnValues=new List<int>();
			List<int> points=CoinPoints;
			int colSum=0;
			for(int i=0;i<5;i++){
				int randomIndex=RandomNumber(0,points.Count);
				int coinValue=points[randomIndex];
				columnValues.Add(coinValue);
				colSum+=coinValue;
				points.RemoveAt(randomIndex);
			}
			if(!columSums.Contains(colSum)){
				columSums.Add(colSum);
				ColumnNumbers.Add(columnValues);
			}
		}

		// Because the column sums are distinct, the target identifies exactly one column, which
		// OnDoubleClicked later finds with IndexOf.
		targetNumberToFind=columSums[RandomNumber(0,columSums.Count)];

		// The grid creator receives gridCoins by ref; the loop below reads every cell, so every
		// cell must be filled by then.
		grideCreater.GetComponent<CoinsGrideCreater>().CreateGride(ref coinImages, ref gridCoins);
		
		for(int i=0; i < 5; i++){
			for(int j=0; j < 5; j++){

				// gridCoins is indexed [row, column], so column j shows the values of
				// ColumnNumbers[j]; a value of 25 loads the sprite at Resources path TpotCoins/25.
				int point=ColumnNumbers[j][i];

				gridCoins[i,j].transform.GetChild(0).GetComponent<TextMesh>().text=point.ToString();
				gridCoins[i,j].GetComponent<SpriteRenderer>().sprite=Resources.Load<Sprite>("TpotCoins/"+point);

			}
		}
		StartCoroutine(StartGamePlay());
	}

	/// <summary>
	/// Shows the target for two seconds before the timer starts and the pot appears, so the player
	/// cannot drop coins before reading it.
	/// </summary>
	IEnumerator StartGamePlay(){
		Txt(headingText).text=Translater.TransLate(1)+" : "+targetNumberToFind;

		yield return new WaitForSeconds(2);
		ADM.HideBanner ();
		TimerClock.T(timer).StartTimer(60);
		potobj.SetActive(true);
		gridecreater.GetComponent<CoinsGrideCreater>().CreateBottomSumIndicaters(columSums);
	}


	/// <summary>
	/// Registered as TimerClock's time-up callback in Start; it hides the pot so no drop can follow
	/// a timeout, then reveals the points.
	/// </summary>
	void OnTimeOver(){
		potobj.SetActive(false);
		gameOverpannel.SetActive(true);
		Txt(gameOvermsgtxt).text=Translater.TransLate(52);
		Txt(gameOverHeadingtxt).text="Oops!";
		gridecreater.GetComponent<CoinsGrideCreater>().ShowPoints();
		ADM.ShowBanner ();
	}

	void Start () {
		if(!Settings.isMusicMute){
			bgSound.SetActive(true);
		}

		ADM.ShowBanner ();
		dragginPot.GetComponent<PotDragger>().OnDoubleClicked=OnDoubleClicked;
		// TimeUpCallback is static, so the controller in the latest loaded scene replaces any
		// earlier handler.
		TimerClock.TimeUpCallback=OnTimeOver;

		if(tryAgain)
		{
			tryAgain=false;
			
			CreateGride();
		}
		else
		{
			tapscreen.SetActive(true);
		}
		// Copies the Image sprite from a randomly chosen prefab under tpotbgs onto the background.
		GetImage(bgimage).sprite= GetImage( Resources.Load<GameObject>("tpotbgs/"+RandomNumber(0,23))).sprite;
	}
	
	/// <summary>
	/// Setting the flag before reloading makes the fresh Start build the grid at once.
	/// </summary>
	public void OnRetryOrNextClicked(){
		tryAgain=true;
		LoadLevel(Application.loadedLevelName);
	}

	public void TappedToPlay(){
		
	}

	void OnDoubleClicked(){
		TimerClock.T(timer).StopTimer();
		
		finishedTime=TimerClock.T(timer).time;
		
		int selectedIndex=dragginPot.GetComponent<PotDragger>().positionIndex;
		// Example: columSums [200,181,151,196,101] and target 151 give rightIndex 2, so the pot
		// must sit at position 2 to win.
		int rightIndex=columSums.IndexOf(targetNumberToFind);
		bool won=rightIndex==selectedIndex;
		
		StartCoroutine(MoveCoinsToPot(rightIndex,selectedIndex,won));
	}

	/// <summary>
	/// Stops the music and plays one right or wrong sound, destroying each sound object after its
	/// clip length. The correct column flashes in either case. The chosen column's coins then slide
	/// straight down to the pot's height, and the result is shown and sent only after they all
	/// arrive.
	/// </summary>
	IEnumerator MoveCoinsToPot(int rightIndex,int selectedIndex,bool won){
		bgSound.SetActive(false);
		if(won)
		{
			if(!Settings.isSoundMute)
			{
				GameObject obj=Instantiate(Resources.Load<GameObject>("rightRowCoins"));
				Destroy(obj,obj.GetComponent<AudioSource>().clip.length);
			}
		}
		else
		{
			if(!Settings.isSoundMute)
			{
				GameObject obj=Instantiate(Resources.Load<GameObject>("wrongRowCoins"));
				Destroy(obj,obj.GetComponent<AudioSource>().clip.length);
			}
		}
		
		float ypos=dragginPot.transform.position.y;
		List<GameObject> chosenCoins=new List<GameObject>();
		for(int i=0; i < 5; i++){
			chosenCoins.Add(gridCoins[i,selectedIndex]);
		}
		
		bool isGoingDown=true;
		
		// On a miss the flash shows the column the player should have picked; on a hit both
		// indexes name the same column.
		if( selectedIndex!=rightIndex){
			List<GameObject> rightCoins=new List<GameObject>();
			for(int i=0; i < 5; i++){
				rightCoins.Add(gridCoins[i,rightIndex]);
			}
			yield return StartCoroutine(ColorFlash(rightCoins));
			
		}
		else
		{
			yield return StartCoroutine(ColorFlash(chosenCoins));
		}
		
		// Each frame moves every coin up to 7 units per second toward the pot's y; a coin's fall
		// sound plays on the frame it lands, once per coin.
		while(isGoingDown){
			for(int i=0; i < 5; i++){
				Vector3 p=chosenCoins[i].transform.position;
				Vector3 tp=new Vector3(p.x,ypos,p.z);
				if(p!=tp){
					p=Vector3.MoveTowards(p,tp,Time.deltaTime*7);
					chosenCoins[i].transform.position=p;
					if(p==tp)
					{
						if(!Settings.isSoundMute)
						{
							GameObject obj=Instantiate(Resources.Load<GameObject>("tpotcoinFall"));
							Destroy(obj,obj.GetComponent<AudioSource>().clip.length);
						}
					}
				}
			}
			// This second pass decides whether another frame is needed; the loop ends only when
			// all five coins are at the target height.
			bool isDone=true;
			for(int i=0; i < 5; i++){
				Vector3 p=chosenCoins[i].transform.position;
				Vector3 tp=new Vector3(p.x,ypos,p.z);
				if(p!=tp)
				{
					isDone=false;
					break;
				}
			}
			if(!isDone)
			{
				yield return null;
			}
			else
			{
				isGoingDown=false;
			}
		}
		
		dragginPot.GetComponent<PotDragger>().SetAllPotsToPositions();
		if(won)
		{
			Txt(gameOvermsgtxt).text=Translater.TransLate(48)+" "+ Mathf.RoundToInt(TimerClock.T(timer).time) +" "+Translater.TransLate(49);
			Txt(gameOverHeadingtxt).text=Translater.TransLate(7);
			Txt(headingText).text=Translater.TransLate(53) +" "+targetNumberToFind+ " "+Translater.TransLate(54);
		}
		else
		{
			Txt(gameOvermsgtxt).text=Translater.TransLate(52);
			Txt(gameOverHeadingtxt).text="Oops!";
		}
		Txt(TimerClock.T(timer).timetxt).text=string.Empty;
		gameOverpannel.SetActive(true);
		grideCreater.GetComponent<CoinsGrideCreater>().ShowPoints();
		grideCreater.GetComponent<CoinsGrideCreater>().IndicateRightWrong(rightIndex,selectedIndex);
		
		// A win scores the target sum itself and a loss scores 0; the remaining time is rounded to
		// whole seconds.
		ScoreSender.SendScore(won?targetNumberToFind:0,Mathf.RoundToInt(TimerClock.T(timer).time),0,won);
	}
	
	/// <summary>
	/// Fades the five coins' alpha 1→0.2→1 twice at 2 units per second, so each leg takes 0.4 s and
	/// the whole flash about 1.6 s. MoveTowards returns the target exactly once it is within reach,
	/// so the != checks end.
	/// </summary>
	IEnumerator ColorFlash(List<GameObject> coins){
		float alfa=1;
		while(alfa!=0.2f){
			alfa=Mathf.MoveTowards(alfa,0.2f,Time.deltaTime*2);
			for(int i=0; i < 5; i++){
				Color clr= coins[i].GetComponent<SpriteRenderer>().color;
				clr.a=alfa;
				coins[i].GetComponent<SpriteRenderer>().color=clr;
			}
			yield return null;
		}
		while(alfa!=1){
			alfa=Mathf.MoveTowards(alfa,1,Time.deltaTime*2);
			for(int i=0; i < 5; i++){
				Color clr= coins[i].GetComponent<SpriteRenderer>().color;
				clr.a=alfa;
				coins[i].GetComponent<SpriteRenderer>().color=clr;
			}
			yield return null;
		}
		while(alfa!=0.2f){
			alfa=Mathf.MoveTowards(alfa,0.2f,Time.deltaTime*2);
			for(int i=0; i < 5; i++){
				Color clr= coins[i].GetComponent<SpriteRenderer>().color;
				clr.a=alfa;
				coins[i].GetComponent<SpriteRenderer>().color=clr;
			}
			yield return null;
		}
		while(alfa!=1){
			alfa=Mathf.MoveTowards(alfa,1,Time.deltaTime*2);
			for(int i=0; i < 5; i++){
				Color clr= coins[i].GetComponent<SpriteRenderer>().color;
				clr.a=alfa;
				coins[i].GetComponent<SpriteRenderer>().color=clr;
			}
			yield return null;
		}
	}
	
}
