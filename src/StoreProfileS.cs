/*
 * Each time the object is enabled, this loads the player's stored win, loss, court, challenge and
 * level counters from PlayerPrefs into the static GameManagerS fields. From them it derives a win
 * percentage and a portrait tier. OnEnable calls PlayerInfo, which ends by calling UpdateRank.
 * UpdateRank saves the percentage under "rank", sets the status text, copies gamePlayed and calls
 * ImageRank before reactivating the buttons. ImageRank reads the instance fields rank and
 * gamePlayed, so it has to run after UpdateRank sets both.
 */
using UnityEngine;
using UnityEngine.UI;

public class StoreProfileS : Photon.MonoBehaviour {

	private int gamePlayed;
	private int rank;

	/// <summary>
	/// DisplayButton switches these objects on once the rank is computed, skipping null entries.
	/// </summary>
	public GameObject[] buttons;
	private bool profileUpdated;
	public Text messageText;
	private bool updateFailed;
	private string status;
	private bool isSuccess;

	private float counter1 = 0f;
	private float counter2 = 0f;

	void OnEnable(){
		
		PlayerInfo ();
		
	}


	void PlayerInfo (){
		isSuccess = true;
		// Keys missing from PlayerPrefs read as 0, so a fresh install gives zero counters and a
		// rank of 0.
		GameManagerS.won = PlayerPrefs.GetInt ("won");
		GameManagerS.loss = PlayerPrefs.GetInt ("loss");
		GameManagerS.court = PlayerPrefs.GetInt ("court");
		GameManagerS.goonCourt = PlayerPrefs.GetInt ("goonCourt");
		GameManagerS.challengesWonScore = PlayerPrefs.GetInt ("challengesWonScore");
		GameManagerS.challengesLossScore = PlayerPrefs.GetInt ("challengesLossScore");
		GameManagerS.gamePlayed = PlayerPrefs.GetInt ("gamePlayed");
		GameManagerS.leveler = PlayerPrefs.GetInt ("leveler");
		GameManagerS.level = PlayerPrefs.GetInt ("level");
		// UpdateRank reads the GameManagerS fields loaded just above, so it has to follow these
		// reads.
		UpdateRank ();

		
	}
	
	void DisplayButton(){
		
		foreach(GameObject button in buttons){
			if(button!=null){
				
				button.SetActive(true);
				
			}
		}
	}

	


	public void UpdateRank(){
		  
		// Challenge wins count in both wins and total, so the percentage stays within 100.
		// Example: won 5, challengesWonScore 5, loss 0, challengesLossScore 0 gives 10/10*100 = 100.
		float wins = GameManagerS.won+GameManagerS.challengesWonScore;
		float total =GameManagerS.won + GameManagerS.challengesWonScore + GameManagerS.loss+GameManagerS.challengesLossScore;
		float percentage= 0f;
		// With no recorded results total is 0, and this guard leaves percentage at 0 instead of
		// dividing by zero.
		if(total>0){
		  
			percentage = (wins/total)*100;
		}
		// The cast truncates, so 2 wins out of 3 gives 66.66... and stores 66.
		rank = (int)percentage; 
		PlayerPrefs.SetInt("rank", rank);
		
		messageText.text = "Update \n Successful";
		GameManagerS.rank = rank;
		// ImageRank reads this copy rather than GameManagerS, so it is set before the call.
		gamePlayed = GameManagerS.gamePlayed;
		ImageRank();
		DisplayButton ();


	
	}
	
	/// <summary>
	/// The games-played band is checked first and caps the highest reachable tier, and rank then
	/// picks the tier inside that band. For example, gamePlayed 150 with rank 90 falls in the
	/// over-100 band, whose top tier is 2. All thresholds are strict, so exactly 10000 games stays
	/// in the over-7000 band.
	/// </summary>
	void ImageRank(){
		if (gamePlayed > 10000) {
						if (rank > 80) {
						        GameManagerS.charImageRank = 7;
						} else if (rank > 70) {
						        GameManagerS.charImageRank = 6;
						} else if (rank > 65) {
						        GameManagerS.charImageRank = 5;
						} else if (rank > 50) {
						        GameManagerS.charImageRank = 4;
						} else if (rank > 40) {
						        GameManagerS.charImageRank = 3;
						} else if (rank > 30) {
						        GameManagerS.charImageRank = 2;
						} else if (rank > 20) {
						        GameManagerS.charImageRank = 1;
						} else if (rank >= 0) {
								GameManagerS.charImageRank = 0;
						}
				} else if (gamePlayed > 7000){		
						if (rank > 70) {
								GameManagerS.charImageRank = 6;
						} else if (rank > 65) {
						        GameManagerS.charImageRank = 5;
						} else if (rank > 50) {
						        GameManagerS.charImageRank = 4;
						} else if (rank > 40) {
						        GameManagerS.charImageRank = 3;
						} else if (rank > 30) {
						        GameManagerS.charImageRank = 2;
						} else if (rank > 20) {
						        GameManagerS.charImageRank = 1;
						} else if (rank >= 0) {
						        GameManagerS.charImageRank = 0;
						}
				} else if (gamePlayed > 3000) {
						if (rank > 65) {
								GameManagerS.charImageRank = 5;
						} else if (rank > 50) {
						        GameManagerS.charImageRank = 4;
						} else if (rank > 40) {
						        GameManagerS.charImageRank = 3;
						} else if (rank > 30) {
						        GameManagerS.charImageRank = 2;
						} else if (rank > 20) {
						        GameManagerS.charImageRank = 1;
						} else if (rank >= 0) {
						        GameManagerS.charImageRank = 0;
						}
				} else if (gamePlayed > 2000) {
						if (rank > 50) {
								GameManagerS.charImageRank = 4;
						} else if (rank > 40) {
						        GameManagerS.charImageRank = 3;
						} else if (rank > 30) {
						        GameManagerS.charImageRank = 2;
						} else if (rank > 20) {
								GameManagerS.charImageRank = 1;
						} else if (rank >= 0) {
								GameManagerS.charImageRank = 0;
						}
				} else if (gamePlayed > 300) {
						if (rank > 40) {
								GameManagerS.charImageRank = 3;
						} else if (rank > 30) {
								GameManagerS.charImageRank = 2;
						} else if (rank > 20) {
								GameManagerS.charImageRank = 1;
						} else if (rank >= 0) {
								GameManagerS.charImageRank = 0;
						}
				} else if (gamePlayed > 100) {
						if (rank > 30) {
								GameManagerS.charImageRank = 2;
						} else if (rank > 20) {
								GameManagerS.charImageRank = 1;
						} else if (rank >= 0) {
								GameManagerS.charImageRank = 0;
						}
				} else if (gamePlayed > 50) {
						if (rank > 20) {
								GameManagerS.charImageRank = 1;
						} else if (rank >= 0) {
								GameManagerS.charImageRank = 0;
						}
				} else if (gamePlayed >= 0) {
						GameManagerS.charImageRank = 0;

				}



	}

}
