/*
 * Runs the splash screen. Awake zeroes the stored profile counters on a first run and loads them
 * into GameManagerS. Start plays the intro audio and starts an internet check. Update waits for
 * both the intro and the check to finish, then either loads the Main scene for a known user or
 * shows the login canvas.
 */
using UnityEngine;
using System.Collections;

public class SplashScreenS : MonoBehaviour
{
	public bool didFinishNetworkCheck    = false;
	public bool didFinishIntro = false;
	public bool checkFlag = false;
	
	public GameObject CheckingConnectionMessageObject ;
	public GameObject LogInCanvas;
	
	private string url = "http://google.com";
	
	
	
	void Awake(){
		
		// A saved UserName counts as a returning user. Otherwise every profile counter is reset to
		// 0 before it is read below.
		if(PlayerPrefs.HasKey("UserName")){
			LogInCanvas.SetActive (false);
		}else{
			//Profile Info
			PlayerPrefs.SetInt("won",0);
			PlayerPrefs.SetInt("loss",0);
			PlayerPrefs.SetInt("court",0);
			PlayerPrefs.SetInt("goonCourt",0);
			PlayerPrefs.SetInt("challengesWonScore",0);
			PlayerPrefs.SetInt("challengesLossScore",0);
			PlayerPrefs.SetInt("level",0);
			PlayerPrefs.SetInt("rank",0);
			PlayerPrefs.SetInt("gamePlayed",0);
			PlayerPrefs.SetInt("charImageRank", 0);
			
			//Store leveler
			PlayerPrefs.SetInt("leveler",0);
		}
		
		
		GameManagerS.won = PlayerPrefs.GetInt("won");
		GameManagerS.loss = PlayerPrefs.GetInt("loss");
		GameManagerS.court = PlayerPrefs.GetInt("court");
		GameManagerS.goonCourt= PlayerPrefs.GetInt("goonCourt");
		GameManagerS.challengesWonScore= PlayerPrefs.GetInt("challengesWonScore");
		GameManagerS.challengesLossScore= PlayerPrefs.GetInt("challengesLossScore");
		GameManagerS.gamePlayed = PlayerPrefs.GetInt("gamePlayed");
		
		GameManagerS.leveler = PlayerPrefs.GetInt ("leveler");
		GameManagerS.level = PlayerPrefs.GetInt ("level");
	}
	
	void Start(){
		Debug.Log ("Before Starting Movie");
		// Lets Update act once, after both didFinishIntro and didFinishNetworkCheck are true.
		checkFlag = true;
		audio.Play ();
		// Marks the intro finished once the audio clip's full length has passed.
		Invoke ("videoCompletionHandler",audio.clip.length);
		
		StartCoroutine (CheckNetwork ());
	}
	
	
	protected IEnumerator CoroutinePlayMovie (){
		yield return new WaitForSeconds(2);
	}
	
	void Update(){
		if (didFinishIntro && didFinishNetworkCheck && checkFlag) {
			// Cleared straight away so the scene load or login canvas is triggered only once, even
			// though Update keeps running.
			checkFlag = false;
			Debug.Log("did start loading Main scene");
			if(PlayerPrefs.HasKey("UserName")){
				GameManagerS.playerName = PlayerPrefs.GetString("UserName");
				Application.LoadLevel("Main");
			}else{
				LogInCanvas.SetActive(true);
			}
		}
	}
	
	
	void videoCompletionHandler(){
		didFinishIntro = true;
		// Turns off the video component once the intro time is up.
		gameObject.GetComponent<VideoTexture_Lite> ().enabled = false;
	}
	
	/// <summary>
	/// Requests url and yields until the download ends.
	/// </summary>
	IEnumerator CheckNetwork(){
		Debug.Log ("Started checking internet connection");
		WWW www	= new WWW(url);
		Debug.Log ("1");
		yield return www;
		Debug.Log ("2");
		// Any downloaded bytes count as a working connection; with none, the check runs again a
		// second later.
		if (www.isDone && www.bytesDownloaded > 0) {
			CheckingConnectionMessageObject.SetActive(true);
			didFinishNetworkCheck = true;
		} else if (www.isDone && www.bytesDownloaded == 0) {
			Debug.Log ("4");
			yield return new WaitForSeconds(1);
			StartCoroutine (CheckNetwork ());
		}
		
		
		
	}
	
}
