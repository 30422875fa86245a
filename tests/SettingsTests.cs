/*
 * Checks the audio, settings and small menu scripts by building each with Make, activating it so
 * its start-up code runs, stepping frames of 0.1 seconds and reading back audio sources, toggles,
 * texts and PlayerPrefs. The stored flags are inverted: a stored 1 under MusicOn or SoundfxOn
 * means muted with the toggle off, and a missing key means sound on. Timed checks count frames
 * against the two-second clips, so 19 frames (1.9 s) fall inside a clip and 21 frames (2.1 s) fall
 * past its end.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class SettingsTests : Scene
{
	/// <summary>
	/// The AudioSource is added before SetActive, so it already exists when the script's activation
	/// code runs.
	/// </summary>
	static T Sounding<T>(string name) where T : MonoBehaviour, new()
	{
		T script = Make<T>(name);
		script.gameObject.AddComponent<AudioSource>();
		script.gameObject.SetActive(true);
		return script;
	}

	[Theory]
	[InlineData(false, true)]
	[InlineData(true, false)]
	public void MusicFollowsTheStoredSettingAndPlaysTheSavedTrack(bool muted, bool on)
	{
		// A stored 1 means muted; with no key set, the case expects sound on and the toggle on.
		if (muted)
		{
			PlayerPrefs.SetInt("MusicOn", 1);
		}
		PlayerPrefs.SetInt("BGMusic", 2);
		MusicS music = Sounding<MusicS>("Music");
		// One frame runs the script's start-up before the audio and toggle are read.
		Frames(1);
		Assert.Equal(muted, music.audio.mute);
		Assert.Equal(on, music.musicToggle1.isOn);
		// Saved track 2 selects bgMusic[2], one of the four clips Make fills in.
		Assert.Same(music.bgMusic[2], music.audio.clip);
		Assert.True(music.audio.isPlaying && music.gameObject.keptAcrossLevels);
		Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
	}

	[Fact]
	public void MusicControlsSaveTheChoiceAndTheApplauseStopsAfterItsClip()
	{
		MusicS music = Sounding<MusicS>("Music");
		Frames(1);
		// The toggle is set by hand and then MusicEnabled reads it: off mutes and stores 1, on
		// unmutes and stores 0.
		music.musicToggle1.isOn = false;
		music.MusicEnabled();
		Assert.True(music.audio.mute);
		Assert.Equal(1, PlayerPrefs.GetInt("MusicOn"));
		music.musicToggle1.isOn = true;
		music.MusicEnabled();
		Assert.False(music.audio.mute);
		Assert.Equal(0, PlayerPrefs.GetInt("MusicOn"));
		// MusicSelection both stores the index and swaps the clip on the source.
		music.MusicSelection(3);
		Assert.Equal(3, PlayerPrefs.GetInt("BGMusic"));
		Assert.Same(music.bgMusic[3], music.audio.clip);
		music.AudioPause();
		Assert.False(music.audio.isPlaying);
		music.AudioPlay();
		Assert.True(music.audio.isPlaying);
		// Applause plays the first OtherMusic clip, two seconds long: after 19 frames (1.9 s) it
		// still plays, after 2 more (2.1 s) it has stopped.
		music.Applause();
		Assert.Same(music.OtherMusic[0], music.audio.clip);
		Frames(19);
		Assert.True(music.audio.isPlaying);
		Frames(2);
		Assert.False(music.audio.isPlaying);
		// PlayAgain returns to the track chosen above, index 3, and plays it.
		music.PlayAgain();
		Assert.Same(music.bgMusic[3], music.audio.clip);
		Assert.True(music.audio.isPlaying);
	}

	[Fact]
	public void TheOptionsToggleFollowsTheMusicAndMutesBothSources()
	{
		PlayerPrefs.SetInt("MusicOn", 1);
		MusicS music = Sounding<MusicS>("Music");
		FindMusicS options = Make<FindMusicS>("Options");
		// options.music2 is a script Make wired in, so it needs its own AudioSource before the
		// options object activates.
		options.music2.gameObject.AddComponent<AudioSource>();
		options.gameObject.SetActive(true);
		Frames(1);
		// MusicOn was stored as 1, so the options toggle starts off.
		Assert.False(options.musicToggle1.isOn);
		options.musicToggle1.isOn = true;
		options.MusicEnabled();
		// One toggle change on the options reaches both the Music object's source and music2's.
		Assert.False(music.audio.mute || options.music2.audio.mute);
		Assert.Equal(0, PlayerPrefs.GetInt("MusicOn"));
		options.musicToggle1.isOn = false;
		options.MusicEnabled();
		Assert.True(music.audio.mute && options.music2.audio.mute);
		Assert.Equal(1, PlayerPrefs.GetInt("MusicOn"));
	}

	[Fact]
	public void TheTableMusicRestartsTheTrackAndPlaysTheChallengeClipsInTurn()
	{
		PlayerPrefs.SetInt("MusicOn", 1);
		MusicS music = Sounding<MusicS>("Music");
		Frames(1);
		// The main track is paused before MusicS2 starts, so the check after the next frame shows
		// it playing again.
		music.AudioPause();
		MusicS2 music2 = Sounding<MusicS2>("Music2");
		// MusicS2 takes the stored mute at activation, before any frame.
		Assert.True(music2.audio.mute);
		Frames(1);
		Assert.True(music.audio.isPlaying);
		music2.ChallengeVoiceOver();
		Assert.Same(music2.OtherMusic[0], music2.audio.clip);
		// 21 frames are 2.1 s, past the two-second first clip, by which time the second clip has
		// taken its place.
		Frames(21);
		Assert.Same(music2.OtherMusic[1], music2.audio.clip);
		music2.ChallengeWinningMusic();
		Assert.Same(music2.OtherMusic[3], music2.audio.clip);
		Assert.True(music2.audio.isPlaying);
		// The winning clip is also two seconds long, so after 2.1 s nothing plays.
		Frames(21);
		Assert.False(music2.audio.isPlaying);
		music2.ChallengeVoiceOver();
		music2.StopMusic();
		Assert.False(music2.audio.isPlaying);
	}

	[Theory]
	[InlineData(false, true)]
	[InlineData(true, false)]
	public void SoundEffectsFollowTheStoredSettingAndPlayTheirClips(bool muted, bool on)
	{
		if (muted)
		{
			PlayerPrefs.SetInt("SoundfxOn", 1);
		}
		// The stored setting is applied at activation, so these asserts come before any frame.
		Sound sound = Sounding<Sound>("Sound");
		Assert.Equal(muted, sound.audio.mute);
		Assert.Equal(on, sound.soundToggle1.isOn);
		// Each effect is checked through the last one-shot clip on the source, by its index into
		// soundfx.
		sound.CardDeal();
		Assert.Same(sound.soundfx[1], sound.audio.lastOneShot);
		sound.TakeDominancy();
		Assert.Same(sound.soundfx[3], sound.audio.lastOneShot);
		sound.ButtonPress();
		Assert.Same(sound.soundfx[0], sound.audio.lastOneShot);
		// Setting the toggle to muted flips it from its start, so SoundEnabled inverts the mute;
		// with muted true the toggle turns on, the mute goes off and 0 is stored.
		sound.soundToggle1.isOn = muted;
		sound.SoundEnabled();
		Assert.Equal(on, sound.audio.mute);
		Assert.Equal(muted ? 0 : 1, PlayerPrefs.GetInt("SoundfxOn"));
		SoundIntro intro = Sounding<SoundIntro>("SoundIntro");
		intro.ButtonPress();
		Assert.Same(intro.soundfx[0], intro.audio.lastOneShot);
	}

	[Fact]
	public void ChoosingADeckOrATableKeepsTheObjectsName()
	{
		// Each script stores its own object's name, so the object's name is the choice.
		new GameObject("Back3").AddComponent<CardDeckS>().SelectDeck();
		new GameObject("Envi2").AddComponent<EnvironmentS>().SelectEnvironment();
		Assert.Equal("Back3", GameManagerS.deck);
		Assert.Equal("Envi2", GameManagerS.environment);
	}

	[Fact]
	public void TheBirthdayPickerShowsMonthAndDayAsTwoDigits()
	{
		BirthDayS birthday = Make<BirthDayS>("Birthday");
		// Values under ten are padded to two digits: 7 shows as 07 and 0 as 00.
		birthday.Month(7);
		birthday.Day(10);
		birthday.Year(1990);
		Assert.Equal("07 10 1990", birthday.monthText.text + " " + birthday.dayText.text + " " + birthday.yearText.text);
		birthday.Month(12);
		birthday.Day(0);
		Assert.Equal("12 00", birthday.monthText.text + " " + birthday.dayText.text);
	}

	[Fact]
	public void TabSelectsAndClicksIntoTheFieldBelow()
	{
		EventSystem system = new GameObject("EventSystem").AddComponent<EventSystem>();
		system.gameObject.SetActive(true);
		InputField[] fields = new InputField[3];
		for (int i = 0; i < fields.Length; i++)
		{
			fields[i] = new GameObject("Field" + i).AddComponent<InputField>();
			// Fields sit at y 0, -2 and -6, so field 1 is the nearest below field 0 and field 2
			// lies further down.
			fields[i].transform.position = new Vector3(0, i == 1 ? -2 : -i * 3, 0);
			fields[i].gameObject.SetActive(true);
		}
		Tabs tabs = new GameObject("Tabs").AddComponent<Tabs>();
		tabs.firstfield = fields[0];
		tabs.gameObject.SetActive(true);
		// The first Tab selects firstfield; the second moves to the field below and focuses it.
		Input.keysDown.Add(KeyCode.Tab);
		Frames(1);
		Assert.Same(fields[0].gameObject, system.currentSelectedGameObject);
		Input.keysDown.Add(KeyCode.Tab);
		Frames(1);
		Assert.Same(fields[1].gameObject, system.currentSelectedGameObject);
		Assert.True(fields[1].isFocused);
	}

	[Fact]
	public void RotateTurnsItsObjectAHundredDegreesASecondAboutY()
	{
		Rotate rotate = new GameObject("Spinner").AddComponent<Rotate>();
		// Ten frames of 0.1 s make one second: 10 + 100 = 110 degrees, compared to three decimals.
		rotate.transform.eulerAngles = new Vector3(0, 10, 0);
		rotate.gameObject.SetActive(true);
		Frames(10);
		Assert.Equal(110f, rotate.transform.eulerAngles.y, 3);
	}

	[Fact]
	public void TheLogViewerDrawsTheLoggedLinesAtEachOnGUI()
	{
		GameObject viewer = new GameObject("Reporter");
		viewer.AddComponent<Reporter>();
		viewer.AddComponent<ReporterGUI>();
		viewer.SetActive(true);
		Debug.Log("cards dealt");
		// Console output is captured around a single frame, where the viewer draws, and restored
		// in finally so later tests still write to the real console.
		StringWriter output = new StringWriter();
		TextWriter console = Console.Out;
		Console.SetOut(output);
		try
		{
			Frames(1);
		}
		finally
		{
			Console.SetOut(console);
		}
		Assert.Contains("cards dealt", output.ToString());
	}

	[Fact]
	public void TheFacebookShareAsksToLogInThenPostsTheFeedStory()
	{
		FBFeedS share = Make<FBFeedS>("Share");
		// Logged out, the share opens the login object and posts nothing; once logged in it posts
		// a feed with the link, its name and its description at arguments 1, 2 and 4.
		share.FBFeed();
		Assert.True(share.login.activeSelf);
		Assert.Null(FB.lastFeed);
		FB.IsLoggedIn = true;
		share.FBFeed();
		Assert.Equal(GameManagerS.FeedLink, FB.lastFeed[1]);
		Assert.Equal(GameManagerS.FeedLinkName, FB.lastFeed[2]);
		Assert.Equal(GameManagerS.FeedLinkDescription, FB.lastFeed[4]);
	}
}
