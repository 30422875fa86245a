/*
 * Fills a profile panel with one player's stats from a ProfileS each time the panel is enabled,
 * then picks a portrait sprite and title through ShowPic. Games played sets the highest tier the
 * player can reach, and rank picks the tier within that cap. It also shows a kick control, but
 * only to the Photon master client and only while GameManagerS.gameStarts is false.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShowProfileS : MonoBehaviour {

	public Text name;
	public Text won;
	public Text loss;
	public Text court;
	public Text goonCourt;
	public Text challengesWonScore;
	public Text challengesLossScore;
	public Text level;
	public Text rank;

	/// <summary>
	/// Must be assigned before the object is enabled, because OnEnable reads it at once.
	/// </summary>
	public ProfileS profile;
	public Image profileImage;
	/// <summary>
	/// Needs at least eight sprites: ShowPic uses indices 0 to 7, one per tier, with higher indices
	/// for higher tiers.
	/// </summary>
	public Sprite[] profileImages;
	public Text CharacterName;
	public GameObject kick;
	/// <summary>
	/// Unity calls this each time the panel is activated, so the stats are refreshed every time it
	/// is reopened.
	/// </summary>
	void OnEnable(){
		print ("ENABLE");
		name.text=profile.playerName+"'s  Profile";
		// Adding the number to string.Empty turns it into text for the label.
		won.text=string.Empty+profile.won;
		loss.text=string.Empty+profile.loss;
		court.text=string.Empty+profile.court;
		goonCourt.text=string.Empty+profile.goonCourt;
		challengesWonScore.text=string.Empty+profile.challengesWonScore;
		challengesLossScore.text=string.Empty+profile.challengesLossScore;
		level.text=string.Empty+profile.level;
		rank.text=string.Empty+profile.rank;
		ShowPic();

		// This only switches the kick object on. Nothing here turns it off, so otherwise it keeps
		// whatever state it already had.
		if(PhotonNetwork.isMasterClient && !GameManagerS.gameStarts){
			kick.SetActive(true);
		}

	}
	
	/// <summary>
	/// The games-played bracket sets a cap, and rank chooses below it. For example, gamePlayed 2500
	/// with rank 75 lands in the over-2000 bracket. Its top test is rank &gt; 50, so index 4
	/// ("Jawari") is shown, not the index 6 that rank 75 alone would give.
	/// </summary>
	void ShowPic()
	{
		// Every bracket test is strictly greater than, so exactly 10000 games falls into the
		// over-7000 bracket.
		if(profile.gamePlayed>10000)//latest image select
		{
			print("10000");
					if(profile.rank>80)
					{
						profileImage.sprite=profileImages[7];
						CharacterName.text="Shahenshah";
					}
					else if(profile.rank>70)
					{
						profileImage.sprite=profileImages[6];
						CharacterName.text="Raja";
					}
					else if(profile.rank>65)
					{
						profileImage.sprite=profileImages[5];
						CharacterName.text="Don";
					}
					else if(profile.rank>50)
					{
						profileImage.sprite=profileImages[4];
						CharacterName.text="Jawari";
					}
					else if(profile.rank>40)
					{
						profileImage.sprite=profileImages[3];
						CharacterName.text="Jagga";
					}
					else if(profile.rank>30)
					{
						profileImage.sprite=profileImages[2];
						CharacterName.text="Gunda";
					}
					else if(profile.rank>20)
					{
						profileImage.sprite=profileImages[1];
						CharacterName.text="Mastanda";
					}
					else if(profile.rank>=0)
					{
						profileImage.sprite=profileImages[0];
						CharacterName.text="Lafanga";
					}


		}
		else if(profile.gamePlayed>7000)//latest image select
		{
			print("7000");
					if(profile.rank>70)
					{
						profileImage.sprite=profileImages[6];
						CharacterName.text="Raja";
					}
					else if(profile.rank>65)
					{
						profileImage.sprite=profileImages[5];
						CharacterName.text="Don";
					}
					else if(profile.rank>50)
					{
						profileImage.sprite=profileImages[4];
						CharacterName.text="Jawari";
					}
					else if(profile.rank>40)
					{
						profileImage.sprite=profileImages[3];
						CharacterName.text="Jagga";
					}
					else if(profile.rank>30)
					{
						profileImage.sprite=profileImages[2];
						CharacterName.text="Gunda";
					}
					else if(profile.rank>20)
					{
						profileImage.sprite=profileImages[1];
						CharacterName.text="Mastanda";
					}
					else if(profile.rank>=0)
					{
						profileImage.sprite=profileImages[0];
						CharacterName.text="Lafanga";
					}

		}
		else if(profile.gamePlayed>3000)//latest image select
		{
			print("3000");
			if(profile.rank>65)
			{
				profileImage.sprite=profileImages[5];
				CharacterName.text="Don";
			}
			else if(profile.rank>50)
			{
				profileImage.sprite=profileImages[4];
				CharacterName.text="Jawari";
			}
			else if(profile.rank>40)
			{
				profileImage.sprite=profileImages[3];
				CharacterName.text="Jagga";
			}
			else if(profile.rank>30)
			{
				profileImage.sprite=profileImages[2];
				CharacterName.text="Gunda";
			}
			else if(profile.rank>20)
			{
				profileImage.sprite=profileImages[1];
				CharacterName.text="Mastanda";
			}
			else if(profile.rank>=0)
			{
				profileImage.sprite=profileImages[0];
				CharacterName.text="Lafanga";
			}
			
		}
		else if(profile.gamePlayed>2000)//latest image select
		{
					print("2000");
					if(profile.rank>50)
					{
						profileImage.sprite=profileImages[4];
						CharacterName.text="Jawari";
					}
					else if(profile.rank>40)
					{
						profileImage.sprite=profileImages[3];
						CharacterName.text="Jagga";
					}
					else if(profile.rank>30)
					{
						profileImage.sprite=profileImages[2];
						CharacterName.text="Gunda";
					}
					else if(profile.rank>20)
					{
						profileImage.sprite=profileImages[1];
						CharacterName.text="Mastanda";
					}
					else if(profile.rank>=0)
					{
						profileImage.sprite=profileImages[0];
						CharacterName.text="Lafanga";
					}
		}
		else if(profile.gamePlayed>300)//latest image select
		{
					print("300");
					if(profile.rank>50)
					{
						profileImage.sprite=profileImages[4];
						CharacterName.text="Jawari";
					}
					else if(profile.rank>40)
					{
						profileImage.sprite=profileImages[3];
						CharacterName.text="Jagga";
					}
					else if(profile.rank>30)
					{
						profileImage.sprite=profileImages[2];
						CharacterName.text="Gunda";
					}
					else if(profile.rank>20)
					{
						profileImage.sprite=profileImages[1];
						CharacterName.text="Mastanda";
					}
					else if(profile.rank>=0)
					{
						profileImage.sprite=profileImages[0];
						CharacterName.text="Lafanga";
					}
		}
		else if(profile.gamePlayed>100)//latest image select
		{
					print("100");
					if(profile.rank>30)
					{
						profileImage.sprite=profileImages[2];
						CharacterName.text="Gunda";
					}
					else if(profile.rank>20)
					{
						profileImage.sprite=profileImages[1];
						CharacterName.text="Mastanda";
					}
					else if(profile.rank>=0)
					{
						profileImage.sprite=profileImages[0];
						CharacterName.text="Lafanga";
					}
		}
		else if(profile.gamePlayed>50)//latest image select
		{
					print("50");
					if(profile.rank>20)
					{
						profileImage.sprite=profileImages[1];
						CharacterName.text="Mastanda";
					}
					else if(profile.rank>=0)
					{
						profileImage.sprite=profileImages[0];
						CharacterName.text="Lafanga";
					}
		}
		else if(profile.gamePlayed>=0)//latest image select
		{
					print("0");
					
					profileImage.sprite=profileImages[0];
					CharacterName.text="Lafanga";
					
		}
	}
}
