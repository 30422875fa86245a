/*
 * Each time the panel is enabled, fills it with the static stats held in GameManagerS, then picks
 * a portrait and title. The number of games played sets the highest title a player can reach, and
 * rank picks a title within that limit.
 */
using UnityEngine;
using UnityEngine.UI;

public class ProfileDisplay : MonoBehaviour 
{
	public Text won;	
	public Text loss;	
	public Text court;	
	public Text goonCourt;	
	public Text challengesWonScore;	
	public Text challengesLossScore;	
	public Text level;	
	public Text rank;	
	public Text playerName;
	public Image profileImage;
	public Text CharacterName;
	
	/// <summary>
	/// Portraits in title order, from Lafanga at index 0 up to Shahenshah at index 7; the top band
	/// reads index 7, so the array needs eight entries.
	/// </summary>
	public Sprite[] profileImages;
	/// <summary>
	/// Runs on every enable, so reopening the panel shows the current GameManagerS values, not
	/// those from an earlier showing.
	/// </summary>
	void OnEnable () 
	{			
		won.text = string.Empty + GameManagerS.won;
		loss.text = string.Empty + GameManagerS.loss;
		court.text = string.Empty + GameManagerS.court;
		goonCourt.text = string.Empty + GameManagerS.goonCourt;
		challengesWonScore.text = string.Empty + GameManagerS.challengesWonScore;
		challengesLossScore.text = string.Empty + GameManagerS.challengesLossScore;
		level.text = string.Empty + GameManagerS.level;
		rank.text = string.Empty + GameManagerS.rank;
		playerName.text = string.Empty + GameManagerS.playerName + "'s  Profile";

		ShowPic ();
	}
	
	/// <summary>
	/// Bands are tested from the top by games played: over 10000, 7000, 3000, 2000, 300, 100, 50,
	/// then 0 and up. The highest reachable index is 7, 6, 5, 4, 4, 2, 1 and 0 for these bands in
	/// turn. Rank tests use a strict greater-than, so rank 70 counts as over 65 and not as over 70.
	/// </summary>
	void ShowPic ()
	{

		// Example: 12000 games with rank 75 fails rank > 80 but passes rank > 70, which gives
		// sprite 6 and Raja.
		if (GameManagerS.gamePlayed > 10000)
		{
			print ("10000");
			if (GameManagerS.rank > 80) 
			{
				profileImage.sprite = profileImages [7];
				CharacterName.text = "Shahenshah";
			}
			else if (GameManagerS.rank > 70) 
			{
				profileImage.sprite = profileImages [6];
				CharacterName.text = "Raja";
			}
			else if (GameManagerS.rank > 65) 
			{
				profileImage.sprite = profileImages [5];
				CharacterName.text = "Don";
			}
			else if (GameManagerS.rank > 50) 
			{
				profileImage.sprite = profileImages [4];
				CharacterName.text = "Jawari";
			}
			else if (GameManagerS.rank > 40) 
			{
				profileImage.sprite = profileImages [3];
				CharacterName.text = "Jagga";
			}
			else if (GameManagerS.rank > 30) 
			{
				profileImage.sprite = profileImages [2];
				CharacterName.text = "Gunda";
			}
			else if (GameManagerS.rank > 20) 
			{
				profileImage.sprite = profileImages [1];
				CharacterName.text = "Mastanda";
			}
			else if (GameManagerS.rank >= 0)
			{					
				// A negative rank matches no branch in any band, so the sprite and name keep
				// whatever they held before.
				profileImage.sprite = profileImages [0];
				CharacterName.text = "Lafanga";
			}
		}
		else if (GameManagerS.gamePlayed > 7000)
		{	
			print ("7000");
			// In this band a rank above 80 also gets Raja, the highest title it allows.
			if (GameManagerS.rank > 70) 
			{
				profileImage.sprite = profileImages [6];
				CharacterName.text = "Raja";
			}
			else if (GameManagerS.rank > 65) 
			{
				profileImage.sprite = profileImages [5];
				CharacterName.text = "Don";
			}
			else if (GameManagerS.rank > 50) 
			{
				profileImage.sprite = profileImages [4];
				CharacterName.text = "Jawari";
			}
			else if (GameManagerS.rank > 40) 
			{
				profileImage.sprite = profileImages [3];
				CharacterName.text = "Jagga";
			}
			else if (GameManagerS.rank > 30) 
			{
				profileImage.sprite = profileImages [2];
				CharacterName.text = "Gunda";
			}
			else if (GameManagerS.rank > 20) 
			{
				profileImage.sprite = profileImages [1];
				CharacterName.text = "Mastanda";
			}
			else if (GameManagerS.rank >= 0) 
			{
				profileImage.sprite = profileImages [0];
				CharacterName.text = "Lafanga";	
			}
		}
		else if (GameManagerS.gamePlayed > 3000)
		{	
			print ("3000");
			// Example: 5000 games with rank 90 already passes rank > 65, so the result is Don at
			// index 5.
			if (GameManagerS.rank > 65) 
			{
				profileImage.sprite = profileImages [5];
				CharacterName.text = "Don";
			}
			else if (GameManagerS.rank > 50) 
			{
				profileImage.sprite = profileImages [4];
				CharacterName.text = "Jawari";
			}
			else if (GameManagerS.rank > 40) 
			{
				profileImage.sprite = profileImages [3];
				CharacterName.text = "Jagga";
			}
			else if (GameManagerS.rank > 30) 
			{
				profileImage.sprite = profileImages [2];
				CharacterName.text = "Gunda";
			}
			else if (GameManagerS.rank > 20) 
			{
				profileImage.sprite = profileImages [1];
				CharacterName.text = "Mastanda";
			}
			else if (GameManagerS.rank >= 0) 
			{
				profileImage.sprite = profileImages [0];
				CharacterName.text = "Lafanga";	
			}
		}
		else if (GameManagerS.gamePlayed > 2000)
		{
			print ("2000");
			// This ladder is the same as in the over-300 band; both stop at Jawari for any rank
			// above 50.
			if (GameManagerS.rank > 50) 
			{
				profileImage.sprite = profileImages [4];
				CharacterName.text = "Jawari";
			}
			else if (GameManagerS.rank > 40) 
			{
				profileImage.sprite = profileImages [3];
				CharacterName.text = "Jagga";
			}
			else if (GameManagerS.rank > 30) 
			{
				profileImage.sprite = profileImages [2];
				CharacterName.text = "Gunda";
			}
			else if (GameManagerS.rank > 20) 
			{
				profileImage.sprite = profileImages [1];
				CharacterName.text = "Mastanda";
			}
			else if (GameManagerS.rank >= 0) 
			{
				profileImage.sprite = profileImages [0];
				CharacterName.text = "Lafanga";	
			}
		}
		else if (GameManagerS.gamePlayed > 300)
		{
			print ("300");
			if (GameManagerS.rank > 50) 
			{
				profileImage.sprite = profileImages [4];
				CharacterName.text = "Jawari";
			}
			else if (GameManagerS.rank > 40) 
			{
				profileImage.sprite = profileImages [3];
				CharacterName.text = "Jagga";
			}
			else if (GameManagerS.rank > 30) 
			{
				profileImage.sprite = profileImages [2];
				CharacterName.text = "Gunda";
			}
			else if (GameManagerS.rank > 20) 
			{
				profileImage.sprite = profileImages [1];
				CharacterName.text = "Mastanda";
			}
			else if (GameManagerS.rank >= 0) 
			{
				profileImage.sprite = profileImages [0];
				CharacterName.text = "Lafanga";	
			}
		}
		else if (GameManagerS.gamePlayed > 100)
		{
			print ("100");
			// With 101 to 300 games, any rank above 30 gives Gunda, however high the rank is.
			if (GameManagerS.rank > 30) 
			{
				profileImage.sprite = profileImages [2];
				CharacterName.text = "Gunda";
			}
			else if (GameManagerS.rank > 20) 
			{
				profileImage.sprite = profileImages [1];
				CharacterName.text = "Mastanda";
			}
			else if (GameManagerS.rank >= 0) 
			{
				profileImage.sprite = profileImages [0];
				CharacterName.text = "Lafanga";	
			}
		}
		else if (GameManagerS.gamePlayed > 50)
		{	
			print ("50");
			// With 51 to 100 games, any rank above 20 gives Mastanda.
			if (GameManagerS.rank > 20) 
			{
				profileImage.sprite = profileImages [1];
				CharacterName.text = "Mastanda";
			}
			else if (GameManagerS.rank >= 0) 
			{
				profileImage.sprite = profileImages [0];
				CharacterName.text = "Lafanga";	
			}
		}
		else if (GameManagerS.gamePlayed >= 0)
		{	
			print ("0");
			// With 0 to 50 games the result is Lafanga whatever the rank is; a negative games
			// count matches no band and leaves the previous picture.
			profileImage.sprite = profileImages [0];
			CharacterName.text = "Lafanga";	
		}
	}
}
