/*
 * Checks the start-up path: the splash's intro, its connection check through a local HTTP proxy
 * and what it opens next, plus the scripts that reload the stored player and profile. Proxy(true)
 * answers every request and Proxy(false) points at a closed port, so each test fixes the network
 * result. A null loadedLevelName means no level load was asked for.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StartTests : Scene
{
	/// <summary>
	/// The splash gets a two-second clip and a video component, both added before activation.
	/// </summary>
	static SplashScreenS Splash()
	{
		SplashScreenS splash = Make<SplashScreenS>("Splash");
		splash.gameObject.AddComponent<AudioSource>().clip = new AudioClip { length = 2f };
		splash.gameObject.AddComponent<VideoTexture_Lite>();
		splash.gameObject.SetActive(true);
		return splash;
	}

	[Fact]
	public void FirstStartResetsTheStatisticsPlaysTheIntroAndOpensTheLogin()
	{
		PlayerPrefs.SetInt("won", 7);
		GameManagerS.won = 7;
		Proxy(true);
		SplashScreenS splash = Splash();
		// With no stored user name, the statistics are reset at activation, before any frame: both
		// the stored and the static won count are back to 0.
		Assert.Equal(0, PlayerPrefs.GetInt("won"));
		Assert.Equal(0, GameManagerS.won);
		// 19 frames (1.9 s) fall within the two-second intro, so audio and video still run; 2 more
		// (2.1 s) end the video.
		Frames(19);
		Assert.True(splash.audio.isPlaying);
		Assert.True(splash.GetComponent<VideoTexture_Lite>().enabled);
		Frames(2);
		Assert.False(splash.GetComponent<VideoTexture_Lite>().enabled);
		// FramesUntil steps frames in real time, giving the request through the local proxy time
		// to be answered.
		Assert.True(FramesUntil(() => splash.LogInCanvas.activeSelf));
		Assert.True(splash.CheckingConnectionMessageObject.activeSelf);
		Assert.Null(Application.loadedLevelName);
	}

	[Fact]
	public void AStoredUserNameLoadsTheNameAndAsksForMain()
	{
		PlayerPrefs.SetString("UserName", "amir");
		Proxy(true);
		SplashScreenS splash = Splash();
		Assert.True(FramesUntil(() => Application.loadedLevelName == "Main"));
		Assert.Equal("amir", GameManagerS.playerName);
		Assert.False(splash.LogInCanvas.activeSelf);
	}

	[Fact]
	public void WithNoConnectionTheSplashWaitsAndChecksAgain()
	{
		List<string> logs = new List<string>();
		Application.RegisterLogCallback(logs.Add);
		Proxy(false);
		SplashScreenS splash = Splash();
		// The wait ends once the watched log entry is written and the intro has finished.
		Assert.True(FramesUntil(() => logs.Contains("4") && splash.didFinishIntro));
		// Two more frames show the check gave up for now: both panels are off and no level was
		// asked for.
		Frames(2);
		Assert.False(splash.CheckingConnectionMessageObject.activeSelf);
		Assert.False(splash.LogInCanvas.activeSelf);
		Assert.Null(Application.loadedLevelName);
		// Opening a proxy that answers lets the next check succeed and open the login.
		Proxy(true);
		Assert.True(FramesUntil(() => splash.LogInCanvas.activeSelf));
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void CheckInLoadsTheNameAndOpensJoinRoomWhenConnectedElseHome(bool connected)
	{
		PlayerPrefs.SetString("UserName", "amir");
		// connected picks the case: connected opens joinRoom, otherwise homeScreen; storeProfile
		// shows in both.
		PhotonNetwork.connected = connected;
		CheckIn checkIn = Make<CheckIn>("CheckIn");
		checkIn.gameObject.SetActive(true);
		Frames(1);
		Assert.Equal("amir", GameManagerS.playerName);
		Assert.Equal(connected, checkIn.joinRoom.activeSelf);
		Assert.Equal(!connected, checkIn.homeScreen.activeSelf);
		Assert.True(checkIn.storeProfile.activeSelf);
	}

	[Fact]
	public void TheStoredProfileReloadsTheStatisticsRankAndCharacterRank()
	{
		PlayerPrefs.SetInt("won", 30);
		PlayerPrefs.SetInt("loss", 10);
		PlayerPrefs.SetInt("challengesWonScore", 5);
		PlayerPrefs.SetInt("challengesLossScore", 5);
		PlayerPrefs.SetInt("gamePlayed", 120);
		StoreProfileS store = Make<StoreProfileS>("StoreProfile");
		// buttons is replaced before activation by one object and a null entry; only the first is
		// checked to be activated.
		store.buttons = new GameObject[] { new GameObject("Play"), null };
		store.gameObject.SetActive(true);
		// The stored statistics load at activation; with these numbers the rank comes out at 70,
		// is stored back, and the character rank is 2.
		Assert.Equal(30, GameManagerS.won);
		Assert.Equal(70, GameManagerS.rank);
		Assert.Equal(70, PlayerPrefs.GetInt("rank"));
		Assert.Equal(2, GameManagerS.charImageRank);
		Assert.True(store.buttons[0].activeSelf);
	}

	[Fact]
	public void TheOwnProfilePanelShowsTheNumbersAndTheTitle()
	{
		GameManagerS.playerName = "amir";
		GameManagerS.won = 12;
		GameManagerS.level = 4;
		GameManagerS.rank = 45;
		GameManagerS.gamePlayed = 2500;
		ProfileDisplay display = Make<ProfileDisplay>("Profile");
		// The images come from the Characters resources before activation; with these numbers the
		// one at index 3 is shown.
		display.profileImages = Resources.LoadAll<Sprite>("Characters");
		display.gameObject.SetActive(true);
		Assert.Equal("12", display.won.text);
		Assert.Equal("4", display.level.text);
		Assert.Equal("45", display.rank.text);
		Assert.Equal("amir's  Profile", display.playerName.text);
		Assert.Equal("Jagga", display.CharacterName.text);
		Assert.Same(display.profileImages[3], display.profileImage.sprite);
	}
}
