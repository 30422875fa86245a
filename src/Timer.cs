/*
 * Runs a challenge's countdown and its result. A 25-second timer starts on Start. If the timer
 * runs out or the challenge is declined, the master client or the decliner broadcasts Winner_,
 * which credits the team for which challenger is 1. DefenderWins broadcasts DefenderWinner, which
 * credits the team for which challenger is 0. Both award two total points, record the challenge in
 * the profile, play the winning sound, fade in the backdrop, show the win or loss panel, and have
 * the master client clear buffered RPCs.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using ExitGames.Client.Photon;

public class Timer : Photon.MonoBehaviour
{
	public Text timerText;
	public Image darkBG;
	public Transform[] playerIcon;
	public Text[] winlosText;
	
	private int winlossDisplay;
	
	public GameObject[] winloss;
	

	public ProfileS profile;
	public MusicS2 music2;

	void Start(){
		// Started by name so that TimerStop_ can stop it with StopCoroutine by the same name.
		StartCoroutine ("TimerStart");
	}

	public void TimerStop(){
		// Sent to every client with buffering, so each client's countdown stops and hides
		// together.
		photonView.RPC ("TimerStop_",PhotonTargets.AllBufferedViaServer);
	}

	[RPC]
	public void TimerStop_(){
		StopCoroutine ("TimerStart");
		GetComponent<Image> ().enabled = false;
		timerText.gameObject.SetActive (false);
	}

	[RPC]
	public IEnumerator TimerStart(){
		// Counts down by frame time, and the int cast truncates the display: a remaining 24.6
		// shows as 24.
		float i = 25f;
		while(i >= 0f){
			timerText.text = "" + (int)i ;
			yield return null;
			i -= Time.deltaTime;
		}
		timerText.text = "0" ;
		// Every client's timer runs out, so only the master client sends the result, and Winner_
		// runs once on each client.
		if(PhotonNetwork.isMasterClient){
			photonView.RPC ("Winner_",PhotonTargets.AllBufferedViaServer);
		}
	}

	public void Decline(){
		// The timer is stopped everywhere first, so it cannot expire and send Winner_ a second
		// time after the decline.
		TimerStop ();
		photonView.RPC ("Winner_", PhotonTargets.AllBufferedViaServer);
	}

	public void DefenderWins(){
		photonView.RPC ("DefenderWinner", PhotonTargets.AllBufferedViaServer);
	}
	
	[RPC]
	public IEnumerator Winner_(){
		GameManagerS.playAgain = true;
		ExitGames.Client.Photon.Hashtable ready = new ExitGames.Client.Photon.Hashtable ();
		ready.Add ("Ready", 0);
		PhotonNetwork.player.SetCustomProperties (ready);

		yield return new WaitForSeconds(1f);
		darkBG.gameObject.SetActive(true);
		Color color = Color.black;
		
		if(GameManagerS.challenger == 1){
			playerIcon[0].SetParent(darkBG.transform, true);
			playerIcon[2].SetParent(darkBG.transform, true);
			// Adds 2, which ScoreS.Start halves to one displayed point for a challenge win.
			GameManagerS.ourTotalScore++;
			GameManagerS.ourTotalScore++;
			profile.AddChallengesWon(1);
			winlosText[0].text = "- You won the challenge \n - Play More! Khel Tu Abi Shuru Huwa Hai \n Score: 13/0";
			music2.ChallengeWinningMusic();
			winlossDisplay = 0;
		}else{
			playerIcon[1].SetParent(darkBG.transform, true);
			playerIcon[3].SetParent(darkBG.transform, true);
			GameManagerS.oppTotalScore++;
			GameManagerS.oppTotalScore++;
			profile.AddChallengesLoss(1);
			winlosText[1].text = "- You lost the challenge \n - Play More! Khel Tu Abi Shuru Huwa Hai \n Score: 0/13";
			music2.ChallengeWinningMusic();
			winlossDisplay = 1;
		}

		
		// Same fade as ScoreS: about 1.6 seconds from clear to roughly 0.8 black.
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


		// The master client clears every player's buffered RPCs, so the result is not replayed to
		// clients that join later.
		if(PhotonNetwork.isMasterClient){
			foreach (PhotonPlayer pp in PhotonNetwork.playerList){
				PhotonNetwork.RemoveRPCs(pp);
				
			}
		}
	}
	
	[RPC]
	public IEnumerator DefenderWinner(){
		GameManagerS.playAgain = true;
		ExitGames.Client.Photon.Hashtable ready = new ExitGames.Client.Photon.Hashtable ();
		ready.Add ("Ready", 0);
		PhotonNetwork.player.SetCustomProperties (ready);
		
		yield return new WaitForSeconds(1f);
		darkBG.gameObject.SetActive(true);
		Color color = Color.black;
		
		if(GameManagerS.challenger == 0){
			playerIcon[0].SetParent(darkBG.transform, true);
			playerIcon[2].SetParent(darkBG.transform, true);
			GameManagerS.ourTotalScore++;
			GameManagerS.ourTotalScore++;
			winlosText[0].text = "- You won the challenge \n - Play More! Khel Tu Abi Shuru Huwa Hai \n Score: 13/0";
			music2.ChallengeWinningMusic();
			profile.AddChallengesWon(1);
			winlossDisplay = 0;
		}else{
			playerIcon[1].SetParent(darkBG.transform, true);
			playerIcon[3].SetParent(darkBG.transform, true);
			GameManagerS.oppTotalScore++;
			GameManagerS.oppTotalScore++;
			winlosText[1].text = "- You lost the challenge \n - Play More! Khel Tu Abi Shuru Huwa Hai \n Score: 0/13";
			music2.ChallengeWinningMusic();
			profile.AddChallengesLoss(1);
			winlossDisplay = 1;
		}
		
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
		
		
		if(PhotonNetwork.isMasterClient){
			foreach (PhotonPlayer pp in PhotonNetwork.playerList){
				PhotonNetwork.RemoveRPCs(pp);
				
			}
		}
	}
}
