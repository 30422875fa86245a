/*
 * Exchanges profile stats between the four players in a Photon room and records results for the
 * local player. CheckProfile turns a seat on screen into a player slot and asks that player for
 * its stats by RPC. The other player answers through RequestProfile, and SendProfile stores the
 * reply in this object's public fields and opens the profile view. The Add methods save new totals
 * to PlayerPrefs from the GameManagerS values. Some of them call GetLevel, and some pass the
 * server flag to another seat through ChangeServer and ServerOn.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class ProfileS : Photon.MonoBehaviour 
{
	public int won = 0;
	public int loss = 0;
	public int court = 0;
	public int goonCourt = 0;
	public int challengesWonScore = 0;
	public int challengesLossScore = 0;
	public int level;
	public int rank = 0;
	public int gamePlayed = 0;
	public int leveler = 0;
	
	public string playerName;
	public GameObject showProfile;
	public GameObject messageBox;
	public Text messageText;
	public ProfileDisplay profileCharacter;
	public GameObject profileUpdate;
	public Text failMessageText;
	private bool profileUpdated = false;
	private bool updateFailed = false;

	/// <summary>
	/// Name labels for the seats as shown on screen; an empty label means the seat is unused, and
	/// CheckProfile then does nothing.
	/// </summary>
	public Text[] characterName;
	float counter = 0;
	
	public void CheckProfile(int p)
	{
		
		if(characterName[p].text != string.Empty)
		{
			messageBox.SetActive(true);
			messageText.text = "Loading info";
			
			// The seat index is relative to the local player: adding nth and wrapping by 4 gives
			// the absolute slot, so seat 2 with nth 3 gives 5 % 4 = 1.
			int next = p + GameManagerS.nth;
			next = next % 4;
			GameManagerS.profileSelected = next;
			// Sends the local nth so that the asked player knows which entry of
			// GameManagerS.players to reply to.
			photonView.RPC ("RequestProfile", GameManagerS.players[next], GameManagerS.nth);
		}
	}
	
	/// <summary>
	/// Runs on the asked player and replies to players[p] with that player's own stats; the
	/// argument order must match SendProfile's parameters.
	/// </summary>
	[RPC]
	public void RequestProfile(int p)
	{
		photonView.RPC ("SendProfile", GameManagerS.players[p], GameManagerS.won, GameManagerS.loss, GameManagerS.court, GameManagerS.goonCourt, GameManagerS.challengesWonScore,
		                GameManagerS.challengesLossScore, GameManagerS.level, GameManagerS.rank, GameManagerS.gamePlayed ,GameManagerS.playerName);
	}
	
	[RPC]
	public void SendProfile(int won_, int loss_, int court_, int goonCourt_, int challengesWonScore_, int challengesLossScore_, int level_, int rank_,
	                        int gamePlayed_, string playerName_)
	{
		won = won_;
		loss = loss_;
		court = court_;
		goonCourt = goonCourt_;
		challengesWonScore = challengesWonScore_;
		challengesLossScore = challengesLossScore_;
		level = level_;
		// Rank is clamped to 0..100 when received, so 130 becomes 100 and -5 becomes 0.
		rank = Mathf.Clamp(rank_, 0, 100);
		gamePlayed = gamePlayed_;
		playerName = playerName_;

		showProfile.SetActive(true);
	}
	
	/// <summary>
	/// Records a win by adding i to won and one to leveler and gamePlayed, then checks for a
	/// level-up. Unlike the other Add methods, it does not call ChangeServer.
	/// </summary>
	public void AddWon(int i)
	{
		PlayerPrefs.SetInt ("won", GameManagerS.won + i);
		PlayerPrefs.SetInt ("leveler", GameManagerS.leveler + 1);
		PlayerPrefs.SetInt ("gamePlayed", GameManagerS.gamePlayed + 1);
		
		// Because profileUpdated is already true when the coroutine starts, UpdateProfile skips
		// its wait loop and shows profileUpdate at once.
		profileUpdated = true;
		GetLevel ();
		StartCoroutine (UpdateProfile ());		
	}
	
	public void AddCourt(int i)
	{
		ChangeServer(1);
		PlayerPrefs.SetInt ("won", GameManagerS.won + i);
		PlayerPrefs.SetInt ("leveler", GameManagerS.leveler + 1);
		PlayerPrefs.SetInt ("court", GameManagerS.court + i);
		PlayerPrefs.SetInt ("gamePlayed", GameManagerS.gamePlayed + 1);
		profileUpdated = true;
		GetLevel ();
		StartCoroutine (UpdateProfile ());	
	}

	public void AddGoonCourt(int i)
	{
		ChangeServer(2);
		PlayerPrefs.SetInt ("won", GameManagerS.won + i);
		PlayerPrefs.SetInt ("leveler", GameManagerS.leveler + 1);
		PlayerPrefs.SetInt ("goonCourt", GameManagerS.goonCourt + i);
		PlayerPrefs.SetInt ("gamePlayed", GameManagerS.gamePlayed + 1);
		profileUpdated = true;
		GetLevel ();
		StartCoroutine (UpdateProfile ());	
	}
	
	/// <summary>
	/// A loss adds nothing to leveler and skips GetLevel, so it never raises the level.
	/// </summary>
	public void AddLoss (int i)
	{
		ChangeServer(2);
		PlayerPrefs.SetInt ("loss", GameManagerS.loss + i);
		PlayerPrefs.SetInt ("gamePlayed", GameManagerS.gamePlayed + 1);
		profileUpdated = true;
		StartCoroutine (UpdateProfile ());
	}
	
	public void AddChallengesWon (int i)
	{
		ChangeServer(1);
		PlayerPrefs.SetInt ("won", GameManagerS.won + i);
		PlayerPrefs.SetInt ("leveler", GameManagerS.leveler + 1);
		PlayerPrefs.SetInt ("challengesWonScore", GameManagerS.challengesWonScore + i);
		PlayerPrefs.SetInt ("gamePlayed", GameManagerS.gamePlayed + 1);
		profileUpdated = true;
		GetLevel ();
		StartCoroutine (UpdateProfile ());
	}
	
	public void AddChallengesLoss (int i)
	{
		ChangeServer(2);
		PlayerPrefs.SetInt ("challengesLossScore", GameManagerS.challengesLossScore + i);
		PlayerPrefs.SetInt ("gamePlayed", GameManagerS.gamePlayed + 1);
		profileUpdated = true;
		StartCoroutine (UpdateProfile ());
	}


	
	/// <summary>
	/// Reads level and leveler from GameManagerS, not the PlayerPrefs values the caller just wrote,
	/// so leveler + 1 counts this win. The wins needed per level are 25 up to level 10, then 40,
	/// 70, 90, 150, 200, 250, 300, 500, 700, and 900 above level 100. Reaching the threshold saves
	/// level + 1 and resets leveler to 0, replacing the value the caller just saved.
	/// </summary>
	public void GetLevel()
	{
		int level = GameManagerS.level;

		if(level > 100)
		{
			if(GameManagerS.leveler + 1 >= 900)
			{
				PlayerPrefs.SetInt ("level", GameManagerS.level + 1);
				PlayerPrefs.SetInt ("leveler", 0);
			}
		}
		else if(level > 90)
		{
			if(GameManagerS.leveler + 1 >= 700)
			{
				PlayerPrefs.SetInt ("level", GameManagerS.level + 1);
				PlayerPrefs.SetInt ("leveler", 0);
			}
		}
		else if(level > 80)
		{
			if(GameManagerS.leveler + 1 >= 500)
			{
				PlayerPrefs.SetInt ("level", GameManagerS.level + 1);
				PlayerPrefs.SetInt ("leveler", 0);
			}
		}

		else if(level > 70)
		{
			if(GameManagerS.leveler + 1 >= 300)
			{
				PlayerPrefs.SetInt ("level", GameManagerS.level + 1);
				PlayerPrefs.SetInt ("leveler", 0);
			}
		}
		else if(level > 60)
		{
			if(GameManagerS.leveler + 1 >= 250)
			{
				PlayerPrefs.SetInt ("level", GameManagerS.level + 1);
				PlayerPrefs.SetInt ("leveler", 0);
			}
		}
		else if(level > 50)
		{
			if(GameManagerS.leveler + 1 >= 200)
			{
				PlayerPrefs.SetInt ("level", GameManagerS.level + 1);
				PlayerPrefs.SetInt ("leveler", 0);
			}
		}
		else if(level > 40)
		{
			if(GameManagerS.leveler + 1 >= 150)
			{
				PlayerPrefs.SetInt ("level", GameManagerS.level + 1);
				PlayerPrefs.SetInt ("leveler", 0);
			}
		}
		else if(level > 30)
		{
			if(GameManagerS.leveler + 1 >= 90)
			{
				PlayerPrefs.SetInt ("level", GameManagerS.level + 1);
				PlayerPrefs.SetInt ("leveler", 0);
			}
		}
		else if(level > 20)
		{
			if(GameManagerS.leveler + 1 >= 70)
			{
				PlayerPrefs.SetInt ("level", GameManagerS.level + 1);
				PlayerPrefs.SetInt ("leveler", 0);
			}
		}
		else if(level > 10)
		{
			if(GameManagerS.leveler + 1 >= 40)
			{
				PlayerPrefs.SetInt ("level", GameManagerS.level + 1);
				PlayerPrefs.SetInt ("leveler", 0);
			}
		}
		else if(level >= 0)
		{
			// Example: level 5 with leveler 24 gives 25 >= 25, so level is saved as 6 and leveler
			// as 0.
			if(GameManagerS.leveler + 1 >= 25)
			{
				PlayerPrefs.SetInt ("level", GameManagerS.level + 1);
				PlayerPrefs.SetInt ("leveler", 0);
			}
		}
	}
	
	/// <summary>
	/// Waits one frame at a time until profileUpdated or updateFailed is set. Once counter passes
	/// 10 seconds it shows the failure text but keeps waiting. Because counter is a field, time
	/// from earlier waits also counts toward the 10 seconds.
	/// </summary>
	private IEnumerator UpdateProfile()
	{
		while(!profileUpdated)
		{
			counter += Time.deltaTime;

			if(counter > 10)
			{
				failMessageText.text = "Update Failed";
			}
			
			if(updateFailed)
			{
				failMessageText.text = "Update Failed";
				profileUpdated = true;
			}
			
			yield return null;
		}
		
		profileUpdate.SetActive(true);
	}

	//Here caseSwitch 1 -> ChallengeWon || Court
	//Here caseSwitch 2 -> ChallengeLost || GoonCourt
	private void ChangeServer(int caseSwitch)
	{
		// Only the player holding the server flag passes it on: it clears its own flag and tells
		// one other player by RPC to set theirs. Case 1 goes two seats ahead and case 2 goes to
		// the next seat, so nth 3 gives (3+2)%4 = 1 or (3+1)%4 = 0.
		if(GameManagerS.server)
		{
			GameManagerS.server = false;
			int next = 0;
			switch(caseSwitch)
			{
				case 1:
						next = GameManagerS.nth + 2;
						next = next % 4;
						photonView.RPC("ServerOn", GameManagerS.players[next]);
						break;
				case 2:
						next = GameManagerS.nth + 1;
						next = next % 4;
						photonView.RPC("ServerOn", GameManagerS.players[next]);
						break;
			}
		}
	}
	
	[RPC]
	public void ServerOn()
	{
		GameManagerS.server = true;
	}
}
