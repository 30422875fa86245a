/*
 * Animates each team's score digits and runs the end of a game. Start draws both teams' match
 * totals as two digit sprites. MyScore and OppScore are coroutines that count a team's running
 * score up one point at a time. When OppScore finishes with GameManagerS.rounds at 13, it
 * broadcasts Winner_. Winner_ compares the two running scores, updates totals and the profile,
 * fades in a dark backdrop and shows the win or loss panel.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using ExitGames.Client.Photon;

public class ScoreS : Photon.MonoBehaviour
{
	public Sprite[] numbers;
	public Sprite[] numbersHalf;
	public Image[] ourScoreImage;
	public Image[] oppScoreImage;
	public Image[] ourTotalScoreImage;
	public Image[] oppTotalScoreImage;

	public Image darkBG;
	public Transform[] playerIcon;
	public GameObject[] winloss;
	public Text[] winlosText;

	
	/// <summary>
	/// Running scores for this game, kept between calls so that each MyScore or OppScore call
	/// continues from the last value.
	/// </summary>
	private int myScore;
	private int oppScore;
	
	private string myScoreString;
	private string oppScoreString;
	private string ourTotalScoreString;
	private string oppTotalScoreString;
	
	private int secondDigit;
	private int oppSecondDigit;
	
	public float speed1 = .2f;
	public float speed2 = 1f;
	private int winlossDisplay;

	public ProfileS profile;

	private int ourNumberInt0;
	private int ourNumberInt1;

	public Image WonImage;
	public Sprite[] WonSprite;
	
	
	
	void Start(){
		
		//our
		if (GameManagerS.ourTotalScore / 2 < 10) {
			ourTotalScoreString = "0" + GameManagerS.ourTotalScore / 2;
		}else{
			ourTotalScoreString = "" + GameManagerS.ourTotalScore / 2;
		}
		char[] ourScoreChars = ourTotalScoreString.ToCharArray ();
		if(ourScoreChars.Length == 1)
		{
			ourNumberInt0 = int.Parse (ourScoreChars [0]+"");
		}
		else{
			ourNumberInt0 = int.Parse (ourScoreChars [0]+"");
			ourNumberInt1 = int.Parse (ourScoreChars [1]+"");
			
		}
		// Each character indexes the numbers sprite array directly, so the sprites are ordered 0
		// to 9.
		ourTotalScoreImage [0].sprite = numbers [ourNumberInt0];
		ourTotalScoreImage [1].sprite = numbers [ourNumberInt1];

		if (GameManagerS.oppTotalScore / 2 < 10) {
			oppTotalScoreString = "0" + GameManagerS.oppTotalScore/2;
		}else{
			oppTotalScoreString = "" + GameManagerS.oppTotalScore/2;
		}


		char[] oppScoreChars = oppTotalScoreString.ToCharArray ();
		int oppNumberInt0 = int.Parse (oppScoreChars [0]+"");
		int oppNumberInt1 = int.Parse (oppScoreChars [1]+"");
		oppTotalScoreImage [0].sprite = numbers [oppNumberInt0];
		oppTotalScoreImage [1].sprite = numbers [oppNumberInt1];
	}
	
	/// <summary>
	/// Counts up from the stored score by _myScore steps, showing each value in turn. For example,
	/// with myScore 7 and _myScore 3 it shows 08, then 09, then 10, and stores 10.
	/// </summary>
	public IEnumerator MyScore(int _myScore){
		int myScoreCheck = myScore;
		for(int i = myScore + 1 ; i <= myScore + _myScore ; i++){
			
			// Tests the previous value rather than i, so that i reaches 10 only once the previous
			// value is 9 and needs no padding.
			if(myScoreCheck < 9){
				myScoreString = "0" + i;	
			}else{
				myScoreString = "" + i;
			}
			
			char[] numberChars = myScoreString.ToCharArray ();
			int numberInt0 = int.Parse (numberChars [0]+"");
			int numberInt1 = int.Parse (numberChars [1]+"");
			
			
			// The tens digit gets its half-frame only when it changes.
			if(secondDigit != numberInt0){
				ourScoreImage[0].sprite = numbersHalf[numberInt0];
			}
			ourScoreImage[1].sprite = numbersHalf [numberInt1];
			// Each step shows the half sprites for speed1 seconds, then the full sprites for
			// speed2 seconds, so every point takes about 1.2 seconds with the defaults.
			yield return new WaitForSeconds( speed1 );
			
			ourScoreImage[0].sprite = numbers[numberInt0];
			ourScoreImage[1].sprite = numbers[numberInt1];
			
			yield return new WaitForSeconds( speed2 );
			
			// Remembers the tens digit so that the next step gives it a half-frame only on a
			// change, as from 09 to 10.
			secondDigit = numberInt0;
			myScoreCheck = i;
		}
		// Written back only after the whole count-up, so a second call started before this one
		// ends begins from the old value.
		myScore = myScoreCheck;
	}
	
	public IEnumerator OppScore(int _oppScore){
		int oppScoreCheck = oppScore;
		for(int i = oppScore + 1 ; i <= oppScore + _oppScore ; i++){
			
			if(oppScoreCheck < 9){
				oppScoreString = "0" + i;	
			}else{
				oppScoreString = "" + i;
			}
			
			
			char[] numberChars = oppScoreString.ToCharArray ();
			int numberInt0 = int.Parse (numberChars [0]+"");
			int numberInt1 = int.Parse (numberChars [1]+"");
			
			
			if(oppSecondDigit != numberInt0){
				oppScoreImage[0].sprite = numbersHalf[numberInt0];
			}
			oppScoreImage[1].sprite = numbersHalf [numberInt1];
			yield return new WaitForSeconds( speed1 );
			
			oppScoreImage[0].sprite = numbers[numberInt0];
			oppScoreImage[1].sprite = numbers[numberInt1];
			
			yield return new WaitForSeconds( speed2 );
			
			
			oppSecondDigit = numberInt0;
			oppScoreCheck = i;
		}

		oppScore = oppScoreCheck;
		
		
		
		// This client sends Winner_ to all clients through the server with buffering, once the
		// thirteenth round's points are counted.
		if(GameManagerS.rounds == 13){
			photonView.RPC ("Winner_",PhotonTargets.AllBufferedViaServer);
		}
	}
	
	[RPC]
	public IEnumerator Winner_(){
		// Sets the Ready property to 0 first, so that each player has to signal again before a new
		// game.
		GameManagerS.playAgain = true;
		ExitGames.Client.Photon.Hashtable ready = new ExitGames.Client.Photon.Hashtable ();
		ready.Add ("Ready", 0);
		PhotonNetwork.player.SetCustomProperties (ready);
		yield return new WaitForSeconds(1f);
		darkBG.gameObject.SetActive(true);
		Color color = Color.black;
		
		// Equal scores take the else branch and count as a loss.
		if(myScore > oppScore){
			playerIcon[0].SetParent(darkBG.transform, true);
			playerIcon[2].SetParent(darkBG.transform, true);
			GameManagerS.ourTotalScore++;

			// A 13-point sweep splits by rungSelector into court and goon court results. If this
			// side is the defender or challenger is 1, the challenge message is shown instead.
			if(myScore == 13 && GameManagerS.rungSelector){
				if(GameManagerS.defender || GameManagerS.challenger == 1){
					winlosText[0].text = "- You won the challenge \n - Play More! Khel Tu Abi Shuru Huwa Hai \n Score: 13/0";
					WonImage.sprite = WonSprite[0];
				}else{
					winlosText[0].text = "- Your team gave a court to opponents \n - Let’s give them more! \n - Score: "+13+"/"+0;
					WonImage.sprite = WonSprite[1];
				}
				GameObject music = GameObject.Find("Music");
				music.GetComponent<MusicS>().Applause();
				profile.AddWon(1);
				profile.AddCourt(1);
			}else if(myScore == 13 && !GameManagerS.rungSelector){
				if(GameManagerS.defender || GameManagerS.challenger == 1){
					winlosText[0].text = "- You won the challenge \n - Play More! Khel Tu Abi Shuru Huwa Hai \n Score: 13/0";
					WonImage.sprite = WonSprite[0];
				}else{
					winlosText[0].text = "- Your team gave a goon court to opponents \n - Play More! Khel Tu Abi Shuru Huwa Hai \n - Score: "+13+"/"+0;
					WonImage.sprite = WonSprite[2];
				}
				GameObject music = GameObject.Find("Music");
				music.GetComponent<MusicS>().Applause();
				profile.AddWon(1);
				profile.AddGoonCourt(1);
			}else{
				winlosText[0].text = "- Your team defeat opponents \n - Well done! You played superbly \n - Score: "+myScoreString+"/"+oppScoreString;
				WonImage.sprite = WonSprite[0];
				GameObject music = GameObject.Find("Music");
				music.GetComponent<MusicS>().Applause();
				profile.AddWon(1);
			}

			// Indexes winloss, where 0 is the win panel and 1 the loss panel.
			winlossDisplay = 0;
		}else{
			playerIcon[1].SetParent(darkBG.transform, true);
			playerIcon[3].SetParent(darkBG.transform, true);
			GameManagerS.oppTotalScore++;

			if(oppScore == 13 && GameManagerS.rungSelector){
				if(GameManagerS.defender || GameManagerS.challenger == 1){
					winlosText[1].text = "- You lost the challenge \n - Play More! Khel Tu Abi Shuru Huwa Hai \n Score: 0/13";
				}else{
					winlosText[1].text = "- Your opponents gave you a goon court \n - Do not lose hope. There is a chance to give them back \n - Score: "+0+"/"+13;
				}
				profile.AddLoss(1);
			}else if(oppScore == 13 && !GameManagerS.rungSelector){
				if(GameManagerS.defender || GameManagerS.challenger == 1){
					winlosText[1].text = "- You lost the challenge \n - Play More! Khel Tu Abi Shuru Huwa Hai \n Score: 0/13";
				}else{
					winlosText[1].text = "- Your opponents gave you a court \n - Play Smartly Next Time \n - Score: "+0+"/"+13;
				}
				profile.AddLoss(1);
			}else{
				winlosText[1].text = "- Your opponents defeat you \n - Never Give up! \n - Score: "+myScoreString+"/"+oppScoreString;
				profile.AddLoss(1);
			}


			winlossDisplay = 1;
		}
		
		// The alpha grows by half of each frame's time, so the backdrop fades from clear to about
		// 0.8 black in roughly 1.6 seconds.
		float duration = 0;
		while(duration <= 0.8f){
			color.a = duration;
			darkBG.color = color;
			yield return null;
			duration += Time.deltaTime * 0.5f;
		}
		
		
		yield return new WaitForSeconds(1f);
		winloss[winlossDisplay].SetActive(true);
		GameManagerS.gameStarts = false;
		
		
		// The master client clears every player's buffered RPCs, so this result is not replayed to
		// clients that join later.
		if(PhotonNetwork.isMasterClient){
			foreach (PhotonPlayer pp in PhotonNetwork.playerList){
				PhotonNetwork.RemoveRPCs(pp);
				
			}
		}
	}
	
}
