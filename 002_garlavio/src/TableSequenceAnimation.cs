/*
 * Drops the 4x4 board of tiles and their blocks from above onto their recorded resting positions,
 * and fades them in or out, while input stays blocked for the length of the animation. A startup
 * coroutine waits for Table.tiles to exist and stores each tile's world position. FallOnStartGame
 * waits on isInitDone so the fall has those targets. Each tile's tween length grows with
 * (x+1)*(y+1), so cell (3,3) lands last, and StopSwipe clears DataManager.Instance.isGo for that
 * same span.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;
using garlavio.ui;

public class TableSequenceAnimation : MonoBehaviour {
	[HideInInspector]
	public float waitTime
	{
		// With defaults this is 0.5 + 16 * 0.2 = 3.7 seconds, the duration of the slowest tile,
		// cell (3,3), where (x+1)*(y+1) = 16.
		get{ return TilesAnimation + 16 * transitionShortTimeBetweenTilesTier;}
	}
	float durations
	{
		get{ return UIMaster.Instance.defaultSetting.transactionDuration; }
	}
	/// <summary>
	/// Singletone Instance
	/// </summary>
	static TableSequenceAnimation _instance;
	public static TableSequenceAnimation Instance 
	{
		get 
		{
			return _instance;
		}
	}

	/// <summary>
	/// Static, so it is shared by every instance; Start fills it, and every tile and block reads it
	/// as its landing height.
	/// </summary>
	static Vector2[,] originalPosition = new Vector2[4,4];

	public GameObject EventSys;
	public GameObject TableGO;
	private bool isInitDone = false;
	public bool isAnimating = false;

	[Range(-1, 1)]
	public int Direction = 1;
	public float heightFallFromSky = 15f;
	public float distanceBetweenBlockAndTile = 0.2f;
	public Ease EaseType = Ease.InCirc;
	public float overshootAmplitude = 1.70158f;
	[Header("Tiles")]
	public float transitionShortTimeBetweenTilesTier = 0.2f;
	public float TilesAnimation = .5f;

	public void Awake()
	{
		if(_instance == null)
		{
			_instance = this;
		}
		else{
			// Removes only this component, not its GameObject; the first instance stays the
			// singleton.
			DestroyImmediate(this);
		}
	}
	void Start()
	{
		StartCoroutine (WaitForStartDone ());
	}
	IEnumerator WaitForStartDone()
	{
		while (Table.tiles == null) 
		{
			yield return new WaitForEndOfFrame ();
		}
		for (int x = 0; x < 4; x++) {
			for (int y = 0; y < 4; y++) 
			{
				if (Table.tiles [x, y] == null) 
				{
					yield return new WaitForEndOfFrame ();
				}
				originalPosition [x, y] = Table.tiles [x, y].transform.position;
			}
		}
		isInitDone = true;
	}


	public void FallSequenceAnim()
	{
		FallSequenceAnim(heightFallFromSky,Direction,EaseType,overshootAmplitude,TilesAnimation,transitionShortTimeBetweenTilesTier);
	}

	public void FallOnStartGame ()
	{
		StartCoroutine (WaitForStart ());	
	}
	IEnumerator WaitForStart()
	{
		while (!isInitDone) 
		{
			yield return null;
		}
		// Startup variant that falls from 30 units; the slowest tile takes 0.8 + 16 * 0.07 = 1.92
		// seconds, and its OnComplete re-enables the EventSystem and swipe input.
		FallSequenceAnim(30f,1, Ease.OutCirc,1.70158f, .8f, 0.07f, ()=>{
			EventSys.GetComponent<EventSystem>().enabled = true;
			TableGO.GetComponent<SwipeGesture>().enabled = true;
		});
	}
	public void FallSequenceAnim(float heightFallFromSky = 15f, int Direction = 1,Ease EaseType = Ease.InCirc,float overshootAmplitude = 1.70158f,float TilesAnimation = .5f,float transitionShortTimeBetweenTilesTier = .2f,TweenCallback Action = null)
	{
		// Cancels any running StopSwipe so an older timer cannot restore isGo in the middle of
		// this animation.
		StopAllCoroutines();
		StartCoroutine(StopSwipe(TilesAnimation, transitionShortTimeBetweenTilesTier,Direction));

		DataManager.Instance.isGo = false;
		isAnimating = true;
		for (int x = 3; x>=0; x--) {
			for(int y = 3; y>=0 ;y--){
				
				Transform tileT = Table.tiles[x,y].transform;
				SpriteRenderer tileS = Table.tiles[x,y].GetComponent<SpriteRenderer>();
				tileS.color = new Color(1f, 1f, 1f, 0f);
				// Kills earlier tweens before lifting the tile, so a half-finished move cannot
				// fight the new one.
				tileT.DOKill();
				tileT.position += (Vector3)new Vector2(0f, heightFallFromSky);

				// Example with defaults: cell (1,2) takes 0.5 + 2 * 3 * 1 * 0.2 = 1.7 seconds, and
				// cell (0,0) takes 0.7 seconds.
				float totalTime =  TilesAnimation + (x+1) * (y+1) * Direction * transitionShortTimeBetweenTilesTier;

				// Only cell (3,3) carries the callback; with Direction 1 it has the longest
				// duration, so the callback fires once the whole board has landed.
				if(x == 3 && y ==3)
					tileT.DOMoveY(originalPosition[x, y].y, totalTime).SetEase(EaseType,overshootAmplitude).OnComplete(Action);
				else
					tileT.DOMoveY(originalPosition[x, y].y, totalTime).SetEase(EaseType,overshootAmplitude);

				tileS.DOKill();
				tileS.DOFade(1f, totalTime).SetEase(EaseType,overshootAmplitude);

				if(Table.tiles[x, y].block != null){

					Transform blockT = Table.tiles[x,y].block.transform;
					blockT.DOKill();
					blockT.position += (Vector3)new Vector2(0f, heightFallFromSky);
					// Blocks land distanceBetweenBlockAndTile above their tile's recorded y and
					// fade with the same timing as the tile.
					blockT.DOMoveY(originalPosition[x, y].y + distanceBetweenBlockAndTile, totalTime).SetEase(EaseType,overshootAmplitude);

					SpriteRenderer blockS = Table.tiles[x, y].block.GetComponent<SpriteRenderer>();
					blockS.color = new Color(1f, 1f, 1f, 0f);
					blockS.DOKill();
					blockS.DOFade(1f, totalTime).SetEase(EaseType,overshootAmplitude);
				}
			}
		}
	}

	public void FadeSequenceAnim(float alphavalue)
	{
		// The overloads chain down to the five-argument version and fill in defaults:
		// transactionDuration from UIMaster, Ease.OutCirc, transitionShortTimeBetweenTilesTier and
		// zero delay.
		FadeSequenceAnim (alphavalue,durations, Ease.OutCirc);
	}
	public void FadeSequenceAnim(float alphavalue,float time)
	{
		FadeSequenceAnim (alphavalue,time, Ease.OutCirc);
	}
	public void FadeSequenceAnim(float alphavalue,float time, Ease easeType)
	{
		FadeSequenceAnim (alphavalue,time, easeType, transitionShortTimeBetweenTilesTier);
	}
	public void FadeSequenceAnim(float alphavalue,float time, Ease easeType, float transitionTime)
	{
		FadeSequenceAnim (alphavalue,time, easeType, transitionTime,0);
	}
	public void FadeSequenceAnim(float alphavalue,float time, Ease easeType, float transitionTime, float delay)
	{

		for (int x = 0; x < 4; x++) {
			for(int y = 0; y < 4 ;y++){

				SpriteRenderer tileS = Table.tiles[x,y].GetComponent<SpriteRenderer>();

				tileS.DOKill();
				// Staggers the fade the same way as the fall, so later cells take longer; delay
				// shifts every tile by the same amount.
				float totalTime =  time + (x+1) * (y+1) * transitionTime * Direction;
				tileS.DOFade(alphavalue, totalTime).SetEase(easeType).SetDelay(delay);

				if(Table.tiles[x, y].block != null){

					SpriteRenderer blockS = Table.tiles[x, y].block.GetComponent<SpriteRenderer>();

					blockS.DOKill();
					blockS.DOFade(alphavalue, totalTime).SetEase(easeType).SetDelay(delay);
				}
			}
		}
	}
	public void FadeSequenceAnim(float alphavalue,float time, Ease easeType, float transitionTime, float delay, TweenCallback action)
	{
		for (int x = 0; x < 4; x++) {
			for(int y = 0; y < 4 ;y++){

				SpriteRenderer tileS = Table.tiles[x,y].GetComponent<SpriteRenderer>();

				tileS.DOKill();
				float totalTime =  time + (x+1) * (y+1) * transitionTime * Direction;
				tileS.DOFade(alphavalue, totalTime).SetEase(easeType).SetDelay(delay);

				if(Table.tiles[x, y].block != null){

					SpriteRenderer blockS = Table.tiles[x, y].block.GetComponent<SpriteRenderer>();

					blockS.DOKill();
					blockS.DOFade(alphavalue, totalTime).SetEase(easeType).SetDelay(delay);
				}
			}
		}
	}

	IEnumerator StopSwipe (float time,float transitionTime, int Direction) 
	{
		DataManager.Instance.isGo = false;
		isAnimating = true;
		// Waits as long as the slowest tile, time + 16 * Direction * transitionTime, then lets
		// swipes through again.
		yield return new WaitForSeconds (time + 16 * Direction * transitionTime);
		DataManager.Instance.isGo = true;
		isAnimating = false;
	}
	public void SetupForAnimation()
	{
		// Leaves the tiles and blocks invisible, lifted by heightFallFromSky, with input blocked;
		// nothing in this method resets isGo or isAnimating.
		StopAllCoroutines();

		DataManager.Instance.isGo = false;
		isAnimating = true;
		for (int x = 3; x>=0; x--) {
			for(int y = 3; y>=0 ;y--){

				Transform tileT = Table.tiles[x,y].transform;
				SpriteRenderer tileS = Table.tiles[x,y].GetComponent<SpriteRenderer>();
				tileS.color = new Color(1f, 1f, 1f, 0f);
				tileT.DOKill();
				tileT.position += (Vector3)new Vector2(0f, heightFallFromSky);

				if(Table.tiles[x, y].block != null){

					Transform blockT = Table.tiles[x,y].block.transform;
					blockT.DOKill();
					blockT.position += (Vector3)new Vector2(0f, heightFallFromSky);
					SpriteRenderer blockS = Table.tiles[x, y].block.GetComponent<SpriteRenderer>();
					blockS.color = new Color(1f, 1f, 1f, 0f);
					blockS.DOKill();
				}
			}
		}
	}
}
