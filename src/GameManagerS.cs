/*
 * Holds static state that other scripts read and write directly, so it outlives scene loads. This
 * covers the chosen deck and environment names, the room's rule flags, round and challenge data,
 * team totals, profile counters loaded from PlayerPrefs by SplashScreenS, and Facebook feed
 * settings. Nth steps the nth index around four seats.
 */
using UnityEngine;
using System.Collections.Generic;
using ExitGames.Client.Photon;
using UnityEngine.UI;


public class GameManagerS : Photon.MonoBehaviour {
	
	public static string playerName;
	public static string charSelected;
	public static string cardSymbol;
	/// <summary>
	/// Has four slots, the same count that Nth wraps around.
	/// </summary>
	public static PhotonPlayer[] players = new PhotonPlayer[4];
	public static int nth;
	public static PhotonPlayer[] player;
	public static string rung;
	public static int rounds;
	public static int lap;
	private int[] a = new int[4]{1,2,3,4};
	public static int nowScore ;
	public static int hilight ;
	
	
	


	/// <summary>
	/// ScoreS.Winner_ adds 1 per game won and Timer adds 2 per challenge won. ScoreS.Start shows
	/// this value halved, so two plain wins or one challenge win display as 01.
	/// </summary>
	public static int ourTotalScore;
	public static int oppTotalScore;

	public static int playing ;
	public static int[] characterImages = new int[4];
	/// <summary>
	/// Default card back name; CardDeckS.SelectDeck replaces it with its object's name.
	/// </summary>
	public static string deck = "Back1";
	public static string environment = "Envi1";
	public static bool signIn;

	
	
	
	
	public static string  roomName;
	
	public static bool playAgain;
	public static bool nextGame;
	public static bool gameStarts;

	public static List<string> playerCards  = new List<string>();
	/// <summary>
	/// Set from room properties by RulesS.OnJoinedRoom and cleared by RulesReset.
	/// </summary>
	public static bool noAceAce;
	public static bool noTrickAce;
	public static int highestPlayer = 5;
	public static bool rungSelector;
	public static List<Transform> thrown = new List<Transform>();
	public static bool sarRounds = false;
	
	public static bool changePartner;
	/// <summary>
	/// Timer.Winner_ credits the local team when this is 1, and DefenderWinner when it is 0.
	/// </summary>
	public static int challenger;
	public static GameObject challengeCard;
	public static string challengeCardSymbol;
	public static int challengeCardnumber;
	public static bool defender;
	public static bool server;
	public static int profileSelected;
	
	public static string FeedToId = "";
	public static string FeedLink = "https://example.com/myapp/?storyID=thelarch";
	public static string FeedLinkName = "My Rung";
	public static string FeedLinkCaption = "The Best";
	public static string FeedLinkDescription = "Hello World";
	public static string FeedPicture = "";
	
	
	public static string FeedMediaSource = "";
	public static string FeedActionName = "";
	public static string FeedActionLink = "";
	public static string FeedReference = "";
	public static bool IncludeFeedProperties = false;
	
	/// <summary>
	/// Passes the Feed fields above, together with several literal arguments, to FB.Feed.
	/// </summary>
	public static void CallFBFeed()
	{
		FB.Feed(
			GameManagerS.FeedToId,
			GameManagerS.FeedLink,
			GameManagerS.FeedLinkName,
			GameManagerS.FeedLinkCaption,
			GameManagerS.FeedLinkDescription,
			"http://images.example/Icon.jpg",
			"",
			"The Quick Brown Fox Jumps",
			"",
			"",null,null);
	}
	

	
	//Profile Info
	public static int won;
	public static int loss;
	public static int court;
	public static int goonCourt;
	public static int challengesWonScore;
	public static int challengesLossScore;
	public static int leveler;
	public static int level;
	public static int rank;
	public static int gamePlayed;
	public static int charImageRank;

	public static Texture UserTexture;


	public static string displayName;
	public static string fullName;
	public static string location;
	public static string gender;
	public static string birthday;
	public static string relationship;
	
	/// <summary>
	/// Wraps after the fourth seat: with nth at 3, the increment gives 4 and the modulo returns 0.
	/// </summary>
	public static void Nth(){
		nth++;
		nth %= 4;
	}
}
