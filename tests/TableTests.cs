/*
 * Checks the card table: playing cards, taking tricks, scoring laps and rounds, challenges,
 * profile exchange and room rules. Table builds a four-seat room with the scene's scripts, sets
 * this player's seat and steps one frame; the tests then call the table's methods directly as
 * incoming RPCs would, read PhotonNetwork.sent for what goes out, and use Deliver to feed a sent
 * RPC back in. On-screen slots are relative to this player: slot = (seat − own seat + 4) mod 4, so
 * from seat 3, seat 1 shows at slot 2. A frame is 0.1 s, so seconds are a tenth of the frame
 * count.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TableTests : Scene
{
	/// <summary>
	/// The table scene with this player in seat nth of the room's four, the Music object beside it.
	/// </summary>
	static ThrowS Table(int nth)
	{
		// Four fresh players; nth picks which one is this client, and Sent compares targets by
		// reference against this array.
		GameManagerS.players = new PhotonPlayer[] { new PhotonPlayer(), new PhotonPlayer(), new PhotonPlayer(), new PhotonPlayer() };
		GameManagerS.nth = nth;
		PhotonNetwork.player = GameManagerS.players[nth];
		// The Music object sits beside the table because the challenge test looks it up by name to
		// check it stops.
		MusicS music = Make<MusicS>("Music");
		music.gameObject.AddComponent<AudioSource>();
		music.gameObject.SetActive(true);
		ThrowS table = Make<ThrowS>("Table");
		table.music2.gameObject.AddComponent<AudioSource>();
		// Make gave the timer its own music2 and profile objects; these lines point it at the
		// table's instead, and the timer's object doubles as timerBG.
		table.timer.music2 = table.music2;
		table.timer.profile = table.scoreS.profile;
		table.timer.gameObject.AddComponent<Image>();
		table.timerBG = table.timer.gameObject;
		table.scoreS.speed1 = table.scoreS.speed2 = 0;
		table.gameObject.SetActive(true);
		table.scoreS.gameObject.SetActive(true);
		// One frame lets the activated scripts run their start-up before the test begins.
		Frames(1);
		return table;
	}

	static GameObject Card(Transform hand, string name)
	{
		GameObject card = new GameObject(name);
		card.AddComponent<SpriteRenderer>();
		// With hand null the card sits at the scene root; SetParent with false keeps its local
		// position.
		card.transform.SetParent(hand, false);
		card.SetActive(true);
		return card;
	}

	static bool Sent(string method, int seat, params object[] args)
	{
		// Arguments match by their comma-joined text in order, so 3 and "3" compare equal.
		return PhotonNetwork.sent.Exists(rpc => rpc.method == method && rpc.target == GameManagerS.players[seat] && string.Join(",", rpc.args) == string.Join(",", args));
	}

	/// <summary>
	/// This player plays a card of value ours; seat after seat then answers with 5, 1 and 1.
	/// </summary>
	static void Trick(ThrowS table, int ours)
	{
		// The round count goes into the card's name, so each trick's card has a distinct name.
		string card = "Hearts_" + GameManagerS.rounds;
		Card(table.transform, card);
		table.Throw(card, ours, "Hearts", 2);
		// 12 frames (1.2 s) let the throw finish and the turn pass before the other seats answer.
		Frames(12);
		for (int seat = 1; seat < 4; seat++)
		{
			// Seat 1's 5 beats the 1s from seats 2 and 3, so this player takes the trick with ours
			// above 5, such as 9 or 14, and seat 1 takes it with ours 1.
			table.Evaluate(seat, seat == 1 ? 5 : 1, "Hearts");
		}
		Frames(6);
	}

	[Fact]
	public void PlayingACardShowsItPassesTheTurnAndTheTrickGoesToTheHighest()
	{
		ThrowS table = Table(0);
		GameObject card = Card(table.transform, "Hearts_12");
		// The thrown card shows at once in slot 0, this player's own.
		table.Throw("Hearts_12", 12, "Hearts", 12);
		Assert.True(table.cardThrownImage[0].enabled);
		Assert.Equal("Hearts_12", table.cardThrownImage[0].sprite.name);
		Frames(12);
		// After 1.2 s the card has left the hand, joined the thrown list, and the turn has gone to
		// seat 1 with its highlight.
		Assert.Null(card.transform.parent);
		Assert.Contains(card.transform, GameManagerS.thrown);
		Assert.True(Sent("NextPlayer", 1));
		Assert.True(table.hilight[1].activeSelf && !table.hilight[0].activeSelf);
		Assert.Contains(PhotonNetwork.sent, rpc => rpc.method == "Throw_" && (string)rpc.args[0] == "Hearts_12");
		GameObject other = Card(null, "Spades_3");
		// An incoming throw from seat 1: Throw_ and CardThrownDisplay run as their RPCs would, and
		// the card object found by name takes its sprite.
		table.StartCoroutine(table.Throw_("Spades_3", Vector3.zero, Quaternion.Euler(90, 0, 0), "Spades", 3, 3));
		table.CardThrownDisplay("Spades", 1, 3, 3);
		Assert.Equal("Spades_3", other.GetComponent<SpriteRenderer>().sprite.name);
		Assert.Equal("Spades_3", table.cardThrownImage[1].sprite.name);
		// With seat 0's card already down, these three complete the trick: seat 1 played Spades
		// off suit, seat 2's 14 is highest, so the round count rises, the cup moves to slot 2 and
		// the turn goes to seat 2.
		table.Evaluate(1, 3, "Spades");
		table.Evaluate(2, 14, "Hearts");
		table.Evaluate(3, 7, "Hearts");
		Assert.Equal(1, GameManagerS.rounds);
		Assert.True(table.cupImage[2].activeSelf && !table.cupImage[0].activeSelf);
		Assert.True(Sent("NextPlayer", 2));
		Assert.True(table.hilight[2].activeSelf);
	}

	[Fact]
	public void ATrickPairScoresTheLapCountsUpCollectsTheCardsAndMovesTheBadge()
	{
		ThrowS table = Table(0);
		// Three tricks won in a row: the first two score nothing, the third scores 3, sent as
		// PartnerScore to seat 2 and as OpponentScore to seats 1 and 3.
		Trick(table, 9);
		Trick(table, 9);
		Assert.Equal(0, GameManagerS.nowScore);
		Trick(table, 9);
		Assert.Equal(3, GameManagerS.nowScore);
		Assert.True(Sent("PartnerScore", 2, 3) && Sent("OpponentScore", 1, 3) && Sent("OpponentScore", 3, 3));
		// After 2 s the score shows as digits 0 and 3, the thrown cards are gone from the list and
		// the scene, and the badge shows at slot 0.
		Frames(20);
		Assert.Equal("numbers0", table.scoreS.ourScoreImage[0].sprite.name);
		Assert.Equal("numbers3", table.scoreS.ourScoreImage[1].sprite.name);
		Assert.Empty(GameManagerS.thrown);
		Assert.False(GameObject.Find("Hearts_2") != null);
		Assert.True(table.won[0].activeSelf);
		// OpponentScore(2) runs as its RPC would; after one second the opponents' second digit
		// reads 2.
		table.OpponentScore(2);
		Frames(10);
		Assert.Equal("numbers2", table.scoreS.oppScoreImage[1].sprite.name);
	}

	[Theory]
	[InlineData(true, false, false, "9 9 9 9", 0)]
	[InlineData(true, false, false, "9 9 9 9 9", 5)]
	[InlineData(false, false, false, "9 1 9 9", 4)]
	[InlineData(false, true, false, "9 9 14 9", 4)]
	[InlineData(false, false, true, "9 14 14 9", 0)]
	[InlineData(false, false, false, "9 1 9 1 9 1 9 1 9 1 9 1 9", 13)]
	public void TricksScoreUnderTheRoomsRules(bool sarRounds, bool noTrickAce, bool noAceAce, string ourCards, int score)
	{
		// Each case sets the three rule flags and plays the listed values, one trick each, against
		// 5, 1 and 1; so 9 4 times under sarRounds scores 0 but a fifth 9 scores 5, and under
		// noAceAce 9 14 14 9 scores 0.
		ThrowS table = Table(0);
		GameManagerS.sarRounds = sarRounds;
		GameManagerS.noTrickAce = noTrickAce;
		GameManagerS.noAceAce = noAceAce;
		foreach (string card in ourCards.Split(' '))
		{
			Trick(table, int.Parse(card));
		}
		Assert.Equal(score, GameManagerS.nowScore);
	}

	[Fact]
	public void UnderNoTrickAceAnotherPlayersAceKeepsTheLapUnscored()
	{
		ThrowS table = Table(0);
		GameManagerS.noTrickAce = true;
		// Seat 1 takes this trick with 14 against three 2s at round 3; the assert checks
		// highestPlayer is still 1 afterwards.
		GameManagerS.highestPlayer = 1;
		GameManagerS.rounds = 3;
		for (int seat = 0; seat < 4; seat++)
		{
			table.Evaluate(seat, seat == 1 ? 14 : 2, "Hearts");
		}
		Assert.Equal(1, GameManagerS.highestPlayer);
	}

	[Fact]
	public void SeatsShowRelativeToThisPlayersSeat()
	{
		// From seat 3, seat 1 shows at slot 2, seat 0 at 1, seat 2 at 3 and seat 3 at 0, and after
		// this player's throw the turn wraps round to seat 0.
		ThrowS table = Table(3);
		table.HilightPlayer(1);
		Assert.True(table.hilight[2].activeSelf);
		table.Highest(0);
		Assert.True(table.cupImage[1].activeSelf);
		table.CardThrownDisplay("Clubs", 2, 4, 4);
		Assert.True(table.cardThrownImage[3].enabled);
		table.DisplayTricks(3);
		Assert.True(table.won[0].activeSelf);
		Card(table.transform, "Clubs_4");
		table.Throw("Clubs_4", 4, "Clubs", 4);
		Frames(12);
		Assert.True(Sent("NextPlayer", 0));
	}

	[Theory]
	[InlineData(13, 0, true, 0, "- Your team gave a court to opponents", "court", 2)]
	[InlineData(13, 0, false, 0, "- Your team gave a goon court to opponents", "goonCourt", 1)]
	[InlineData(7, 6, false, 0, "- Your team defeat opponents", "won", -1)]
	[InlineData(6, 7, false, 1, "- Your opponents defeat you", "loss", 1)]
	[InlineData(0, 13, true, 1, "- Your opponents gave you a goon court", "loss", 1)]
	public void TheRoundResultShowsAndWritesTheProfile(int ours, int theirs, bool rungSelector, int side, string text, string key, int server)
	{
		// Each case gives both sides' trick counts, rungSelector, the result panel's side (0 ours,
		// 1 theirs), its text, the PlayerPrefs key set to 1, and the seat sent ServerOn, -1 for
		// none.
		ThrowS table = Table(0);
		ScoreS score = table.scoreS;
		GameManagerS.rungSelector = rungSelector;
		GameManagerS.server = true;
		PhotonNetwork.isMasterClient = true;
		PhotonNetwork.playerList = GameManagerS.players;
		GameManagerS.gamePlayed = 4;
		// leveler starts at 24, so a win raises level to 1 and resets leveler to 0 while a loss
		// leaves both; hence side * 24 and 1 - side.
		PlayerPrefs.SetInt("leveler", GameManagerS.leveler = 24);
		// Our count plays out over 3 s, then rounds is set to 13 so the opponents' count ends the
		// round, and 8 s more let the result show.
		table.StartCoroutine(score.MyScore(ours));
		Frames(30);
		GameManagerS.rounds = 13;
		table.StartCoroutine(score.OppScore(theirs));
		Frames(80);
		Assert.StartsWith(text, score.winlosText[side].text);
		Assert.True(score.winloss[side].activeSelf);
		Assert.Equal(1, side == 0 ? GameManagerS.ourTotalScore : GameManagerS.oppTotalScore);
		Assert.Equal(1, PlayerPrefs.GetInt(key));
		Assert.Equal(5, PlayerPrefs.GetInt("gamePlayed"));
		Assert.Equal(side * 24, PlayerPrefs.GetInt("leveler"));
		Assert.Equal(1 - side, PlayerPrefs.GetInt("level"));
		Assert.True(score.profile.profileUpdate.activeSelf);
		// server -1 (our win) clears the server flag with no ServerOn; otherwise the flag stays
		// and ServerOn goes to that seat.
		Assert.Equal(server < 0, GameManagerS.server);
		Assert.True(server < 0 || Sent("ServerOn", server));
		// No RPC went out buffered, and this player's Ready property is back to 0.
		Assert.DoesNotContain(PhotonNetwork.sent, rpc => rpc.buffered);
		Assert.Equal(0, PhotonNetwork.player.customProperties["Ready"]);
	}

	[Theory]
	[InlineData(0, 23, 0, 24)]
	[InlineData(0, 24, 1, 0)]
	[InlineData(15, 39, 16, 0)]
	[InlineData(95, 698, 95, 699)]
	[InlineData(101, 899, 102, 0)]
	[InlineData(-1, 900, -1, 901)]
	public void AWinRaisesTheLevelAtItsTiersThreshold(int level, int leveler, int newLevel, int newLeveler)
	{
		// Both the static and the stored level and leveler are set before ProfileS activates. The
		// cases show tiered thresholds: 24 at level 0, 39 at 15 and 899 at 101 raise the level and
		// reset leveler, while 698 at 95 and 900 at -1 only count up.
		PlayerPrefs.SetInt("level", GameManagerS.level = level);
		PlayerPrefs.SetInt("leveler", GameManagerS.leveler = leveler);
		ProfileS profile = Make<ProfileS>("Profile");
		profile.gameObject.SetActive(true);
		profile.AddWon(1);
		Assert.Equal(newLevel, PlayerPrefs.GetInt("level"));
		Assert.Equal(newLeveler, PlayerPrefs.GetInt("leveler"));
	}

	[Fact]
	public void TheTableShowsHalfTheTotalsAsTwoDigits()
	{
		// Totals show halved as two digits with integer division: 7 / 2 = 3 gives 0 and 3, 25 / 2
		// = 12 gives 1 and 2.
		GameManagerS.ourTotalScore = 7;
		GameManagerS.oppTotalScore = 25;
		ScoreS score = Make<ScoreS>("Score");
		score.gameObject.SetActive(true);
		Frames(1);
		Assert.Equal("numbers0 numbers3", score.ourTotalScoreImage[0].sprite.name + " " + score.ourTotalScoreImage[1].sprite.name);
		Assert.Equal("numbers1 numbers2", score.oppTotalScoreImage[0].sprite.name + " " + score.oppTotalScoreImage[1].sprite.name);
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void AChallengeCardGoesFaceDownAndTheMasterClientsTimerSettlesItForTheChallenger(bool master)
	{
		ThrowS table = Table(0);
		PhotonNetwork.isMasterClient = master;
		// Challenge swaps the challenge button for the character button and turns this player's
		// next throw face down.
		table.Challenge();
		Assert.False(table.challengeButton.activeSelf);
		Assert.True(table.characterButton.activeSelf);
		GameObject card = Card(table.transform, "Hearts_9");
		table.Throw("Hearts_9", 9, "Hearts", 9);
		// The card and its slot show the back Back1, the main music stops and the first challenge
		// clip takes over.
		Assert.Equal("Back1", card.GetComponent<SpriteRenderer>().sprite.name);
		Assert.Equal("Back1", table.cardThrownImage[0].sprite.name);
		Assert.False(GameObject.Find("Music").GetComponent<AudioSource>().isPlaying);
		Assert.Same(table.music2.OtherMusic[0], table.music2.audio.clip);
		Assert.True(table.animator1.GetBool("shake") && table.animator2.GetBool("shake"));
		// Opponents at seats 1 and 3 get the confirm buttons and the card info request; the
		// partner at seat 2 gets PartnerChallenge.
		Assert.True(Sent("ChallengeConfirmButton", 1) && Sent("ChallengeConfirmButton", 3) && Sent("GetCardsInfo", 1) && Sent("GetCardsInfo", 3));
		Assert.True(Sent("PartnerChallenge", 2));
		Assert.True(table.timerBG.activeSelf);
		// The timer reads 24 after 0.2 s and 0 after 25 s more; 4 s later only the master client
		// has settled it, adding 2 to our total and storing one challenge win.
		Frames(2);
		Assert.Equal("24", table.timer.timerText.text);
		Frames(250);
		Assert.Equal("0", table.timer.timerText.text);
		Frames(40);
		Assert.Equal(master, table.timer.winloss[0].activeSelf);
		Assert.Equal(master ? 2 : 0, GameManagerS.ourTotalScore);
		Assert.Equal(master ? 1 : 0, PlayerPrefs.GetInt("challengesWonScore"));
	}

	/// <summary>
	/// Seat 1 sees seat 0's face-down challenge card and its partner's cards.
	/// </summary>
	static ThrowS Challenged()
	{
		ThrowS table = Table(1);
		// Seat 1 receives seat 0's challenge: _Challenge, the face-down Throw_ and the display run
		// as their RPCs would, seat 0 showing at slot 3.
		table._Challenge();
		GameObject card = Card(null, "Hearts_9");
		table.StartCoroutine(table.Throw_("Hearts_9", Vector3.zero, Quaternion.Euler(90, 0, 0), "Hearts", 9, 9));
		table.CardThrownDisplay("Hearts", 0, 9, 9);
		table.ChallengeConfirmButton();
		Assert.True(table.challengeConfirmButtonGrp.activeSelf);
		Assert.Equal("Back1", card.GetComponent<SpriteRenderer>().sprite.name);
		// Two cards go into the hand list, GetCardsInfo sends them, and Deliver hands the last
		// RevealCards back so they show.
		GameManagerS.playerCards.AddRange(new string[] { "Clubs_4", "Spades_11" });
		table.GetCardsInfo();
		Deliver(table, "RevealCards");
		Assert.Equal("Spades_11", table.showCards[1].sprite.name);
		// The timer is switched on by hand and runs 0.2 s, so the accept and decline tests can see
		// it stop.
		table.timerBG.SetActive(true);
		Frames(2);
		return table;
	}

	[Fact]
	public void AcceptingTheChallengeShowsTheCardStopsTheTimerAndAPairWinsItForTheDefenders()
	{
		ThrowS table = Challenged();
		// Accepting (1) hides the buttons, tells the partner at seat 3 and turns the challenge
		// card face up in slot 3.
		table.AcceptDeclinedChallenge(1);
		Assert.False(table.challengeConfirmButtonGrp.activeSelf);
		Assert.True(Sent("_AcceptDeclinedChallenge", 3, 1) && Sent("AcceptChallenge_", 3));
		Assert.Equal("Hearts_9", GameManagerS.challengeCard.GetComponent<SpriteRenderer>().sprite.name);
		Assert.Equal("Hearts_9", table.cardThrownImage[3].sprite.name);
		Assert.True(GameManagerS.defender);
		// The timer's text and image turn off and its text stays unchanged over 2 s.
		Assert.False(table.timer.timerText.gameObject.activeSelf || table.timer.GetComponent<Image>().enabled);
		string shown = table.timer.timerText.text;
		Frames(20);
		Assert.Equal(shown, table.timer.timerText.text);
		// Seat 1 holds the lap at round 3; its 12 beats 2, 3 and 4, and after 4 s the defenders'
		// result shows with one challenge win stored.
		GameManagerS.highestPlayer = 1;
		GameManagerS.rounds = 3;
		table.Evaluate(0, 2, "Hearts");
		table.Evaluate(1, 12, "Hearts");
		table.Evaluate(2, 3, "Hearts");
		table.Evaluate(3, 4, "Hearts");
		Frames(40);
		Assert.True(table.timer.winloss[0].activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("challengesWonScore"));
	}

	[Fact]
	public void DecliningTheChallengeSettlesItAtOnceForTheChallengers()
	{
		ThrowS table = Challenged();
		// Declining (0) is told to seat 3 and stops the timer; after 4 s the challengers' result
		// shows at panel 1, 2 goes to the opponents' total and one challenge loss is stored.
		table.AcceptDeclinedChallenge(0);
		Assert.True(Sent("_AcceptDeclinedChallenge", 3, 0));
		Assert.False(table.timer.timerText.gameObject.activeSelf);
		Frames(40);
		Assert.True(table.timer.winloss[1].activeSelf);
		Assert.Equal(2, GameManagerS.oppTotalScore);
		Assert.Equal(1, PlayerPrefs.GetInt("challengesLossScore"));
	}

	[Fact]
	public void AnotherPlayersProfileIsAskedForSentAndShownWithItsTitle()
	{
		// This player sits at seat 3; CheckProfile takes a slot, so slot 0 is this player and
		// opens no message, while slot 2 is seat (2 + 3) mod 4 = 1.
		Table(3);
		PhotonNetwork.isMasterClient = true;
		ProfileS profile = Make<ProfileS>("Profile");
		ShowProfileS show = Make<ShowProfileS>("ShowProfile");
		profile.showProfile = show.gameObject;
		show.profile = profile;
		profile.gameObject.SetActive(true);
		profile.CheckProfile(0);
		Assert.False(profile.messageBox.activeSelf);
		profile.characterName[2].text = "sara";
		profile.CheckProfile(2);
		Assert.Equal("Loading info", profile.messageText.text);
		Assert.Equal(1, GameManagerS.profileSelected);
		Assert.True(Sent("RequestProfile", 1, 3));
		// The test now acts as seat 1, which answers RequestProfile with SendProfile to seat 3
		// carrying its won count, rank, games played and name among zeros.
		PhotonNetwork.player = GameManagerS.players[1];
		GameManagerS.playerName = "sara";
		GameManagerS.won = 40;
		GameManagerS.rank = 150;
		GameManagerS.gamePlayed = 400;
		Deliver(profile, "RequestProfile");
		Assert.True(Sent("SendProfile", 3, 40, 0, 0, 0, 0, 0, 0, 150, 400, "sara"));
		// Back as seat 3, delivering SendProfile opens the panel with the sender's numbers, title
		// and image, with the kick control shown.
		PhotonNetwork.player = GameManagerS.players[3];
		Deliver(profile, "SendProfile");
		Assert.True(show.gameObject.activeSelf);
		Assert.Equal("sara's  Profile", show.name.text);
		Assert.Equal("40", show.won.text);
		Assert.Equal("100", show.rank.text);
		Assert.Equal("Jawari", show.CharacterName.text);
		Assert.Same(show.profileImages[4], show.profileImage.sprite);
		Assert.True(show.kick.activeSelf);
	}

	[Fact]
	public void TheRoomsRulesShowOnStartAndSetTheFlagsOnJoiningUntilReset()
	{
		// Rule flags go into the room's properties before the rules object activates.
		PhotonNetwork.room.customProperties["Rule1"] = true;
		PhotonNetwork.room.customProperties["Rule2"] = false;
		PhotonNetwork.room.customProperties["Rule3"] = true;
		PhotonNetwork.inRoom = true;
		RulesS rules = Make<RulesS>("Rules");
		rules.gameObject.SetActive(true);
		Frames(1);
		Assert.True(rules.rules[0].activeSelf && !rules.rules[1].activeSelf && rules.rules[2].activeSelf);
		// Both text checks share the first two lines; only the sar count changes, 5 with Rule3
		// true and 3 with it false.
		Assert.Equal("No Ace on Ace \n No trick with Ace \n 5 Rounds Sar", rules.RulesText.text);
		Assert.True(GameManagerS.sarRounds);
		Assert.False(GameManagerS.noAceAce);
		PhotonNetwork.room.customProperties["Rule2"] = true;
		PhotonNetwork.room.customProperties["Rule3"] = false;
		// JoinRoom reapplies the changed properties: rule 2's object shows, both Ace flags are set
		// and sarRounds is cleared.
		PhotonNetwork.JoinRoom("table");
		Assert.True(rules.rules[1].activeSelf);
		Assert.True(GameManagerS.noAceAce && GameManagerS.noTrickAce);
		Assert.False(GameManagerS.sarRounds);
		Assert.Equal("No Ace on Ace \n No trick with Ace \n 3 Rounds Sar", rules.RulesText.text);
		GameManagerS.server = true;
		// RulesReset clears the Ace flags and server as it activates.
		new GameObject("RulesReset").AddComponent<RulesReset>().gameObject.SetActive(true);
		Assert.False(GameManagerS.noAceAce || GameManagerS.noTrickAce || GameManagerS.server);
	}
}
