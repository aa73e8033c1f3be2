/*
 * Runs the hard coin-pot round, where the target can be any of the five column sums or five row
 * sums. When row sums clash, grid building retries by reloading the scene. Otherwise it fills
 * numberSums with column sums at indexes 0–4 and row sums at 5–9, matching the line layout in
 * coinLineIndexes. Either the dragged bottom pot or a side indicator reports a line index.
 * MoveCoinsToPot flashes the correct line, hands the chosen line's coins to mover components, and
 * waits until destroyerList is empty before showing and sending the result.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class TPotControllerhARD:MyUtils {
    	/// <summary>
    	/// Static so it survives the scene reload; both the retry button and a rejected grid build
    	/// set it.
    	/// </summary>
    	public static bool tapToPlayAgain=false;
	public GameObject[,] gridCoins;
	public List<int> columSums,rowSums,numberSums;
public List<List<int>> ColumnNumbers;
	public List<Sprite> coinImages;
	public List<GameObject> gridRows;
	public List<GameObject> createdCoins;
	public List<GameObject> bottomPotPositionObj;
	public GameObject timer;
	public GameObject coinPref;

	public GameObject gameOverpannel;
	public GameObject gameOvermsgtxt;
	public GameObject gameOverHeadingtxt;
	public GameObject tapscreen;
public GameObject headingText;
	public GameObject potobj;

	public GameObject grideCreater;
	public GameObject dragginPot;
	public GameObject bgsound;

	/// <summary>
	/// Flattens gridCoins row by row, so cell [i,j] lands at index i*5+j, the numbering
	/// coinLineIndexes uses.
	/// </summary>
	public GameObject[] GrideCoinsList{get{
			GameObject[] coins=new GameObject[25];
			int index=0;
		for(int i=0; i < 5; i++){
			for(int j=0; j < 5; j++){
				coins[index]=gridCoins[i,j];

				index++;
			}
		}
		 return coins;}}

	public List<int> CoinPoints{get{return new List<int>(new int[]{1,5,20,25,50,100});}}
	
	public int targetNumberToFind;
	public float finishedTime;
	public GameObject bgimage;
	
	public void CreateGride(){

		coinLineIndexes=new List<List<int>>();
		for( int i=0; i < 5; i++){
			List<int> indxes=new List<int>();
			for( int j=0; j < 5; j++){
				indxes.Add(j*5+i);
			}
			coinLineIndexes.Add(indxes);
		}

		for( int i=0; i < 5; i++){
			List<int> indxes=new List<int>();
			for( int j=0; j < 5; j++){
				indxes.Add(i*5+j);
			}
			coinLineIndexes.Add(indxes);
		}

		StartCoroutine(CreateGrideEnum());
	}

	IEnumerator CreateGrideEnum(){
		yield return new WaitForSeconds(0);
		
		bool shouldRepeat=false;
		
		rowSums=new List<int>();
		
		ColumnNumbers=new List<List<int>>();
		
		gridCoins=new GameObject[5,5];
		
		// Same column draw as the easy round: five of the six values per column, with distinct
		// sums between 101 and 200.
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
		
		// Row i sums the i-th value of every column. A row sum may repeat neither a column sum nor
		// an earlier row sum, so all ten lines stay distinguishable; the first clash stops the
		// check and leaves rowSums short.
		for(int i=0; i < ColumnNumbers.Count; i++){
			int rowsum=0;
			bool restart=false;
			for(int j=0; j < ColumnNumbers[i].Count;j++){
				rowsum+=ColumnNumbers[j][i];
			}
			if(columSums.Contains(rowsum)){
				restart=true;
			}else if(rowSums.Contains(rowsum)){
				restart=true;
			}else
			{
				rowSums.Add(rowsum);
			}
			if(restart)
			{
				break;
			}
		}
		
		// A short rowSums rejects the grid: the flag is set and the scene reloads, so Start calls
		// CreateGride again on a fresh controller.
		if(rowSums.Count==5){
			shouldRepeat=false;
		}
		else{
			shouldRepeat=true;
			Debug.Log("its here stucked");
				tapToPlayAgain=true;
				LoadLevel(Application.loadedLevelName);
			
		}
		if(shouldRepeat)
		{
		}
		else{
			// Columns come first and rows second, so an index into numberSums is also an index
			// into coinLineIndexes.
			numberSums=new List<int>();
			numberSums.AddRange(columSums);
			numberSums.AddRange(rowSums);
			
			targetNumberToFind=numberSums[RandomNumber(0,numberSums.Count)];
			
			grideCreater.GetComponent<CoinsGrideCreater>().CreateGride(ref coinImages, ref gridCoins);
			
			for(int i=0; i < 5; i++){
				for(int j=0; j < 5; j++){
					
					int point=ColumnNumbers[j][i];
					
					gridCoins[i,j].transform.GetChild(0).GetComponent<TextMesh>().text=point.ToString();
					gridCoins[i,j].GetComponent<SpriteRenderer>().sprite=Resources.Load<Sprite>("TpotCoins/"+point);

				}
			}

			StartCoroutine(StartGamePlay());
			
		}
		
	}

	IEnumerator StartGamePlay(){

		Txt(headingText).text=Translater.TransLate(1)+" : "+targetNumberToFind;

		yield return new WaitForSeconds(2);
		ADM.HideBanner ();
		grideCreater.GetComponent<CoinsGrideCreater>().CreateBottomSumIndicaters(columSums);
		// Side indicators get OnDoubleClicked2 as their callback, so a row is chosen through the
		// index they pass.
		grideCreater.GetComponent<CoinsGrideCreater>().CreateSideSumIndicaters(OnDoubleClicked2,rowSums);
		TimerClock.T(timer).StartTimer(60);
		potobj.SetActive(true);
	}


	void OnTimeOver(){
		potobj.SetActive(false);
		gameOverpannel.SetActive(true);
		Txt(gameOvermsgtxt).text=Translater.TransLate(52);
		Txt(gameOverHeadingtxt).text="Oops!";
		grideCreater.GetComponent<CoinsGrideCreater>().ShowPoints();
		ADM.ShowBanner ();
	}

	void Start () {
		bgsound.SetActive(!Settings.isMusicMute);

		dragginPot.GetComponent<PotDragger>().OnDoubleClicked=OnDoubleClicked;
		

		TimerClock.TimeUpCallback=OnTimeOver;
		if(tapToPlayAgain)
		{
			tapToPlayAgain=false;
			
			CreateGride();
		}
		else
		{
			tapscreen.SetActive(true);
		}
		GetImage(bgimage).sprite= GetImage( Resources.Load<GameObject>("tpotbgs/"+RandomNumber(0,23))).sprite;
		ADM.ShowBanner ();
	}
	
	public void OnRetryOrNextClicked(){
		tapToPlayAgain=true;
		gameOverpannel.SetActive(false);
		LoadLevel(Application.loadedLevelName);
	}

	public void TappedToPlay(){
		
	}
	
	/// <summary>
	/// A row target has a rightIndex of 5 to 9 in numberSums, so only a callback passing that same
	/// index wins.
	/// </summary>
	public void OnDoubleClicked2(int potIndex){
		TimerClock.T(timer).StopTimer();

		finishedTime=TimerClock.T(timer).time;

		int rightIndex=numberSums.IndexOf(targetNumberToFind);
		bool won=rightIndex==potIndex;

		StartCoroutine(MoveCoinsToPot(potIndex,rightIndex,won));
		
	}
	void OnDoubleClicked(){
		TimerClock.T(timer).StopTimer();

		finishedTime=TimerClock.T(timer).time;

		int selectedIndex=dragginPot.GetComponent<PotDragger>().positionIndex;
		int rightIndex=numberSums.IndexOf(targetNumberToFind);
		bool won=rightIndex==selectedIndex;

		StartCoroutine(MoveCoinsToPot(selectedIndex,rightIndex,won));
	}
	
	/// <summary>
	/// Takes the chosen line first and the right line second. The right line flashes before
	/// anything moves; the chosen line's coins are then collected through coinLineIndexes and
	/// GrideCoinsList.
	/// </summary>
	IEnumerator MoveCoinsToPot(int selectedIndex,int rightIndex,bool won){
		
		bgsound.SetActive(false);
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
		
		yield return StartCoroutine(ColorFlash(rightIndex));
		
		
		List<GameObject> allCoins=new List<GameObject>(GrideCoinsList);
		List<GameObject> chosenCoins=new List<GameObject>();


		List<int> indxes=new List<int>(coinLineIndexes[selectedIndex]);
		// Holds the coins that are still moving. Nothing in this class removes entries, so the
		// mover components, which receive this controller, must empty it before the waits below
		// can end.
		destroyerList=new List<GameObject>() ;

		
		for(int i=0; i < indxes.Count; i++){
			chosenCoins.Add(allCoins[indxes[i]]);
			destroyerList.Add(allCoins[indxes[i]]);
		}
		
	
		// Indexes above 4 are rows; their movers are given the side pot's position and that point
		// lowered to the dragging pot's height.
		if( selectedIndex>4){
			Vector3 orgpotpos=SidePot.potPos;
			Vector3 tpotpos=new Vector3(orgpotpos.x,dragginPot.transform.position.y,orgpotpos.z);
			for(int i=0; i < chosenCoins.Count; i++){
				chosenCoins[i].AddComponent<MoveCoinToPot>().Init(orgpotpos,tpotpos,10,this);
			}
			while(destroyerList.Count>0)
			{
				yield return null;
			}
		}else{



			// For a column the list is rebuilt with the same five coins, each aimed straight down
			// to potobj's height.
			destroyerList=new List<GameObject>() ;

			
			for(int i=0; i < chosenCoins.Count; i++){
				Vector3 tp=chosenCoins[i].transform.position;
				tp.y=potobj.transform.position.y;
				destroyerList.Add(chosenCoins[i]);
					chosenCoins[i].AddComponent<MoveCoinsToPotEasy>().Init(tp,10,this);
			
			}
			while(destroyerList.Count>0)
			{
				yield return null;
			}
		}
		
		dragginPot.GetComponent<PotDragger>().SetAllPotsToPositions();

		grideCreater.GetComponent<CoinsGrideCreater>().ShowPoints();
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
		grideCreater.GetComponent<CoinsGrideCreater>().IndicateRightWrong(rightIndex,selectedIndex);
		
		// Scores the target sum on a win and 0 on a loss, with the remaining time rounded to whole
		// seconds.
		ScoreSender.SendScore(won?targetNumberToFind:0,Mathf.RoundToInt(TimerClock.T(timer).time),0,won);
	}

	/// <summary>
	/// Rebuilt by CreateGride; holds ten lines of five flat grid indexes each.
	/// </summary>
	public List<List<int>> coinLineIndexes=new List<List<int>>();
	public List<GameObject> destroyerList;

	/// <summary>
	/// Flashes one line from coinLineIndexes: two rounds of alpha 1→0.2→1 at 2 per second, 0.4 s
	/// per leg and about 1.6 s in all.
	/// </summary>
	IEnumerator ColorFlash(int lineIndex){
		List<GameObject> lineCoins=new List<GameObject>();
		List<int> indxes=new List<int>(coinLineIndexes[lineIndex]);
		List<GameObject> allCoins=new List<GameObject>(GrideCoinsList);
		for(int i=0; i < indxes.Count; i++){
			lineCoins.Add(allCoins[indxes[i]]);
		}
		float alfa=1;
		float speed=2;
		int cnt=0;
		while(cnt<2){
		while(alfa!=0.2f){
			alfa=Mathf.MoveTowards(alfa,0.2f,Time.deltaTime*speed);
			for(int i=0; i < 5; i++){
				Color clr= lineCoins[i].GetComponent<SpriteRenderer>().color;
				clr.a=alfa;
				lineCoins[i].GetComponent<SpriteRenderer>().color=clr;
			}
			yield return null;
		}
		while(alfa!=1){
			alfa=Mathf.MoveTowards(alfa,1,Time.deltaTime*speed);
			for(int i=0; i < 5; i++){
				Color clr= lineCoins[i].GetComponent<SpriteRenderer>().color;
				clr.a=alfa;
				lineCoins[i].GetComponent<SpriteRenderer>().color=clr;
			}
			yield return null;
		}
			cnt++;
		}

	}
}
