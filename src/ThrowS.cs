/*
 * Runs a four-seat card trick game across Photon clients. Throw starts _Throw, which animates the
 * local card, sends Throw_ so the other clients animate the same card, and sends CardThrownDisplay
 * to every client. It then passes the turn and sends Evaluate, which fills the per-trick buffers,
 * and on the fourth play picks the winner and runs CheckWin and AddScore for scoring, collection
 * and markers. Seats 0 to 3 are absolute, and each client maps them to its own screen slots
 * relative to GameManagerS.nth. A challenge makes the next throw face-down and puts the opponents
 * through the accept or decline path.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class ThrowS : Photon.MonoBehaviour
{
    /// <summary>
    /// Lerp factor per frame. In the throw loops speed*i rises to about 0.1, so a card eases toward
    /// its target without landing exactly on it. Collection multiplies it by 10, reaching 1 and
    /// snapping to the target.
    /// </summary>
    public float speed = 0.1f;
    /// <summary>
    /// playerTurn and values hold the seat and card value of each play in the current trick,
    /// indexed by counter from 0 to 3.
    /// </summary>
    int[] playerTurn = new int[4];
    int[] values = new int[4];
    /// <summary>
    /// sort is the sorting order for the next landed card. It increases after each animation so
    /// that later cards draw above earlier ones.
    /// </summary>
    int sort = 0, cardValue;
    string cardName, cardSymbol;
    /// <summary>
    /// This array is overwritten by every sprite-sheet load, so each method reads it right after
    /// its own load.
    /// </summary>
    Sprite[] spriteArray = new Sprite[15];
    public GameObject blocker;
    /// <summary>
    /// counter is the index of the next play in the trick and is reset after the fourth play.
    /// highest is the best value of the trick and is zeroed after CheckWin reads it.
    /// </summary>
    int counter, highest, highestPlayer, cardNumber;
    public Image[] cardThrownImage;
    public GameObject[] cupImage;
    public Transform[] collectTransform;
    public GameObject[] hilight, arc;
    public Transform[] playerIcon;
    public Image darkBG;
    public GameObject playAgain, timerBG;
    public GameObject[] won;
    public ScoreS scoreS;
    public Timer timer;
    /// <summary>
    /// aceOnAce is set by CheckWin and applies only to this client's next Throw. challenge is set
    /// on all clients by _Challenge and cleared by AcceptChallenge.
    /// </summary>
    bool aceOnAce, challenge;
    public GameObject challengeButton;
    public GameObject characterButton;
    public GameObject challengeConfirmButtonGrp;
    public Image[] showCards;
    /// <summary>
    /// cardThrownNth is the screen slot of the last card shown by CardThrownDisplay, which
    /// AcceptChallenge reuses to reveal the challenged card.
    /// </summary>
    int partnerCardNumber, cardThrownNth;
    public MusicS2 music2;
    public Animator animator1, animator2;
    
    void Start()
    {
        GameManagerS.rounds = 0;
        GameManagerS.lap = 0;
        GameManagerS.nowScore = 0;
        // 5 lies outside seats 0 to 3, so no trick winner matches it until a real seat is
        // recorded. AddScore uses the same value.
        GameManagerS.highestPlayer = 5;
        GameManagerS.defender = false;
        GameManagerS.challenger = 0;
    }

    public void Throw(string _cardName, int _cardValue, string _cardSymbol, int _cardNumber)
    {
        // While aceOnAce holds, an ace (14) counts as 1 and so loses to any other card in
        // Evaluate's integer comparison. Any throw clears the flag.
        if(aceOnAce && _cardValue == 14)
        {
            cardValue = 1;
            aceOnAce = false;
        }
        else
        {
            aceOnAce = false;
            cardValue = _cardValue;
        }
        cardName = _cardName;
        cardSymbol = _cardSymbol;
        cardNumber = _cardNumber;
        StartCoroutine(_Throw());
    }

    public void Challenge()
    {
        // The call is buffered, so clients joining later also receive the challenge flag.
        photonView.RPC("_Challenge", PhotonTargets.AllBufferedViaServer);
    }

    [RPC]
    public void _Challenge()
    {
        challenge = true;
        challengeButton.SetActive(false);
        characterButton.SetActive(true);
    }

    [RPC]
    public void ChallengeConfirmButton()
    {
        GameObject music = GameObject.Find("Music");
        music.GetComponent<MusicS>().AudioPause();
        music2.ChallengeVoiceOver();
        animator1.SetBool("shake", true);
        animator2.SetBool("shake", true);
        challengeConfirmButtonGrp.SetActive(true);
    }

    public void AcceptDeclinedChallenge(int x)
    {
        // Targets this opponent's own partner, the other opponent: for seat 1, (1+2)%4 = 3.
        int sendTo = GameManagerS.nth + 2;
        sendTo %= 4;
        print(sendTo + "PP");
        photonView.RPC("_AcceptDeclinedChallenge", GameManagerS.players[sendTo], x);
        challengeConfirmButtonGrp.SetActive(false);
        if(x == 0)
        {
            print("DECLINED");
            timer.Decline();
        }
        else
        {
            // On acceptance, every client reveals the card, and both this client and its partner
            // are marked as defender.
            photonView.RPC("AcceptChallenge", PhotonTargets.AllBufferedViaServer);
            photonView.RPC("AcceptChallenge_", GameManagerS.players[sendTo]);
            GameManagerS.defender = true;
            timer.TimerStop();
        }
    }

    [RPC]
    public void AcceptChallenge()
    {
        // The challenged card is revealed by loading the sheet named by its symbol and taking the
        // sprite at its stored number. Clearing challenge afterwards makes later throws face up
        // again.
        spriteArray = Resources.LoadAll<Sprite>(GameManagerS.challengeCardSymbol);
        if (InRange(GameManagerS.challengeCardnumber, spriteArray.Length))
        {
            GameManagerS.challengeCard.GetComponent<SpriteRenderer>().sprite = spriteArray[GameManagerS.challengeCardnumber];
            cardThrownImage[cardThrownNth].sprite = spriteArray[GameManagerS.challengeCardnumber];
        }
        challenge = false;
    }

    /// <summary>
    /// This check guards every array index that arrives over the network or from resources.
    /// </summary>
    private static bool InRange(int index, int length)
    {
        return index >= 0 && index < length;
    }

    [RPC]
    public void _AcceptDeclinedChallenge(int x)
    {
        challengeConfirmButtonGrp.SetActive(false);
    }

    [RPC]
    public void AcceptChallenge_()
    {
        GameManagerS.defender = true;
    }

    public IEnumerator _Throw()
    {
        // The position and rotation are chosen once here and passed to the other clients, so that
        // all screens show the card in the same place.
        Vector3 randPlacement = new Vector3(Random.Range(-1f, 1f), 0, Random.Range(-0.5f, 0.5f));
        Quaternion randRot = Quaternion.Euler(90, Random.Range(-90, 90), 0);
        // Others animate the card through Throw_, because this client animates its own child
        // below. CardThrownDisplay goes to everyone, this client included.
        photonView.RPC("Throw_", PhotonTargets.OthersBuffered, cardName, randPlacement, randRot, cardSymbol, cardValue, cardNumber);
        photonView.RPC("CardThrownDisplay", PhotonTargets.AllBufferedViaServer, cardSymbol, GameManagerS.nth, cardValue, cardNumber);
        
        Transform t = gameObject.transform.FindChild(cardName);
        // A challenged throw lands face-down at the centre with no rotation. For seat 2, the
        // opponents are (2+1)%4 = 3 and (2+3)%4 = 1, and the partner is 0. The card and its
        // identity are stored for AcceptChallenge.
        if (challenge)
        {
            GameObject music = GameObject.Find("Music");
            music.GetComponent<MusicS>().AudioPause();
            music2.ChallengeVoiceOver();
            animator1.SetBool("shake", true);
            animator2.SetBool("shake", true);
            t.GetComponent<SpriteRenderer>().sprite = Resources.Load(GameManagerS.deck, typeof(Sprite)) as Sprite;
            randPlacement = Vector3.zero;
            randRot = Quaternion.Euler(90, 0, 0);
            int targetA = GameManagerS.nth + 1;
            targetA %= 4;
            int targetB = GameManagerS.nth + 3;
            targetB %= 4;
            photonView.RPC("ChallengeConfirmButton", GameManagerS.players[targetA]);
            photonView.RPC("ChallengeConfirmButton", GameManagerS.players[targetB]);
            photonView.RPC("GetCardsInfo", GameManagerS.players[targetA]);
            photonView.RPC("GetCardsInfo", GameManagerS.players[targetB]);
            int partner = GameManagerS.nth + 2;
            partner %= 4;
            photonView.RPC("PartnerChallenge", GameManagerS.players[partner]);
            GameManagerS.challenger = 1;
            photonView.RPC("StartTimer", PhotonTargets.AllBufferedViaServer);
            GameManagerS.challengeCard = t.gameObject;
            GameManagerS.challengeCardSymbol = cardSymbol;
            GameManagerS.challengeCardnumber = cardNumber;
        }
        t.gameObject.SetActive(true);
        // Unparenting keeps the card from moving with its former parent. Order 200 keeps it above
        // everything during the first half of the flight.
        t.parent = null;
        t.GetComponent<SpriteRenderer>().sortingOrder = 200;
        GameManagerS.thrown.Add(t);
        // i adds deltaTime each frame, so the flight lasts about one second. At its midpoint the
        // card drops to the shared order sort.
        float i = 0;
        while (i <= 1)
        {
            t.position = Vector3.Lerp(t.transform.position, randPlacement, speed * i);
            t.rotation = Quaternion.Lerp(t.transform.rotation, randRot, speed * i);
            t.localScale = Vector3.Lerp(t.transform.localScale, new Vector3(0.15f, 0.15f, 0.15f), speed * i);
            if (i >= 0.5f)
            {
                t.GetComponent<SpriteRenderer>().sortingOrder = sort;
            }
            yield return null;
            i += Time.deltaTime;
        }
        sort++;


        int nextPlayer = GameManagerS.nth + 1;
        if (nextPlayer > 3)
        {
            nextPlayer = 0;
        }
        // counter does not yet include this play, because Evaluate is sent afterwards through the
        // server. On the fourth play, Evaluate hands the turn to the trick winner instead.
        if (counter <= 2)
        {
            photonView.RPC("NextPlayer", GameManagerS.players[nextPlayer]);
            photonView.RPC("HilightPlayer", PhotonTargets.AllBufferedViaServer, nextPlayer);
        }
        photonView.RPC("Evaluate", PhotonTargets.AllBufferedViaServer, GameManagerS.nth, cardValue, cardSymbol);
    }

    [RPC]
    public void GetCardsInfo()
    {
        // Runs on each opponent, which sends its own hand to its partner, the other opponent. Each
        // opponent thus sees the other's cards.
        int partner = GameManagerS.nth + 2;
        partner %= 4;
        string[] sendPartnerCards = GameManagerS.playerCards.ToArray();
        print("GET");
        print(partner + " PP");
        photonView.RPC("RevealCards", GameManagerS.players[partner], (object)sendPartnerCards);
    }

    [RPC]
    public void RevealCards(string[] partnerCards)
    {
        print("CALLED PARTNER");
        for (int i = 0; i < partnerCards.Length && i < showCards.Length; i++)
        {
            if (partnerCards[i] == null)
                continue;
            string[] cardParts = partnerCards[i].Split('_');
            if (cardParts.Length < 2)
                continue;
            int.TryParse(cardParts[1], out partnerCardNumber);
            spriteArray = Resources.LoadAll<Sprite>(cardParts[0]);
            if (!InRange(partnerCardNumber, spriteArray.Length))
                continue;
            showCards[i].GetComponent<Image>().sprite = spriteArray[partnerCardNumber];
        }
    }

    [RPC]
    public void PartnerChallenge()
    {
        GameObject music = GameObject.Find("Music");
        music.GetComponent<MusicS>().AudioPause();
        music2.ChallengeVoiceOver();
        animator1.SetBool("shake", true);
        animator2.SetBool("shake", true);
        GameManagerS.challenger = 1;
    }

    [RPC]
    public void StartTimer()
    {
        timerBG.SetActive(true);
    }

    [RPC]
    public void HilightPlayer(int _nextplayer)
    {
        if (!InRange(_nextplayer, 4))
            return;
        hilight[GameManagerS.hilight].SetActive(false);
        arc[GameManagerS.hilight].SetActive(false);
        int _nth = _nextplayer - GameManagerS.nth;
        if (_nth == -1)
        {
            _nth = 3;
        }
        else if (_nth == -2)
        {
            _nth = 2;
        }
        else if (_nth == -3)
        {
            _nth = 1;
        }
        GameManagerS.hilight = _nth;
        hilight[_nth].SetActive(true);
        arc[_nth].SetActive(true);
    }

    [RPC]
    public IEnumerator Throw_(string _cardName, Vector3 _randPlacement, Quaternion _randRot, string _cardSymbol, int _cardValue, int _cardNumber)
    {
        spriteArray = Resources.LoadAll<Sprite>(_cardSymbol);
        if (_cardValue > 0 && _cardValue <= 14)
        {
            GameManagerS.cardSymbol = _cardSymbol;
        }
        Transform go = GameObject.Find(_cardName).transform;
        if (challenge)
        {
            go.GetComponent<SpriteRenderer>().sprite = Resources.Load(GameManagerS.deck, typeof(Sprite)) as Sprite;
            _randPlacement = Vector3.zero;
            _randRot = Quaternion.Euler(90, 0, 0);
            GameManagerS.challengeCard = go.gameObject;
            GameManagerS.challengeCardSymbol = _cardSymbol;
            GameManagerS.challengeCardnumber = _cardNumber;
        }
        else if (InRange(_cardNumber, spriteArray.Length))
        {
            go.GetComponent<SpriteRenderer>().sprite = spriteArray[_cardNumber];
        }
        go.GetComponent<SpriteRenderer>().sortingOrder = sort;
        GameManagerS.thrown.Add(go);
        float i = 0;
        while (i <= 1)
        {
            go.position = Vector3.Lerp(go.transform.position, _randPlacement, speed * i);
            go.rotation = Quaternion.Lerp(go.transform.rotation, _randRot, speed * i);
            go.localScale = Vector3.Lerp(go.transform.localScale, new Vector3(0.15f, 0.15f, 0.15f), speed * i);
            yield return null;
            i += Time.deltaTime;
        }
        sort++;
    }

    [RPC]
    public void Evaluate(int _nth, int cardValue_, string _cardSymbol)
    {
        // Runs on every client, so each keeps the same buffers in the same order of play.
        if (!InRange(_nth, 4))
            return;
        playerTurn[counter] = _nth;
        values[counter] = cardValue_;
        
        if (counter == 3)
        {
            // The strict comparison keeps the first of any tied values in play order. For values
            // {10,14,14,3}, the second play wins.
            for (int i = 0; i <= 3; i++)
            {
                if (highest < values[i])
                {
                    highest = values[i];
                    highestPlayer = playerTurn[i];
                }
            }
            GameManagerS.rounds++;
            GameManagerS.lap++;
            photonView.RPC("NextPlayer", GameManagerS.players[highestPlayer]);
            photonView.RPC("Highest", PhotonTargets.AllBufferedViaServer, highestPlayer);
            photonView.RPC("HilightPlayer", PhotonTargets.AllBufferedViaServer, highestPlayer);
            GameManagerS.cardSymbol = string.Empty;
            counter = 0;
            // CheckWin reads highest, so highest is zeroed only after the call.
            CheckWin(highestPlayer);
            highest = 0;
            // After the third trick, challengeButton is hidden.
            if (GameManagerS.rounds > 2)
            {
                challengeButton.SetActive(false);
                characterButton.SetActive(true);
            }
        }
        else
        {
            counter++;
        }
        // highest was just zeroed, so it is rebuilt from the last trick's buffers, which are still
        // intact, and CheckWin runs once more with rounds at 13.
        if(GameManagerS.rounds == 13)
        {
            for (int i = 0; i <= 3; i++)
            {
                if (highest < values[i])
                {
                    highest = values[i];
                    highestPlayer = playerTurn[i];
                }
            }
            CheckWin(highestPlayer);
        }
    }

    [RPC]
    public void NextPlayer()
    {
        blocker.SetActive(false);
    }

    [RPC]
    public void Highest(int _highestPlayer)
    {
        if (!InRange(_highestPlayer, 4))
            return;
        foreach (GameObject g in cupImage)
        {
            g.SetActive(false);
        }
        int _nth = _highestPlayer - GameManagerS.nth;
        if (_nth == -1)
        {
            _nth = 3;
        }
        else if (_nth == -2)
        {
            _nth = 2;
        }
        else if (_nth == -3)
        {
            _nth = 1;
        }
        cupImage[_nth].SetActive(true);
    }

    [RPC]
    public void CardThrownDisplay(string _cardSymbol, int playerNth, int _cardValue, int _cardNumber)
    {
        if (!InRange(playerNth, 4))
            return;
        spriteArray = Resources.LoadAll<Sprite>(_cardSymbol);
        // counter is 0 on the first play of a trick, so the previous trick's four images are
        // hidden.
        if (counter == 0)
        {
            foreach (Image i in cardThrownImage)
            {
                i.enabled = false;
            }
        }
        cardThrownNth = playerNth - GameManagerS.nth;

        if (cardThrownNth == -1)
        {
            cardThrownNth = 3;
        }
        else if (cardThrownNth == -2)
        {
            cardThrownNth = 2;
        }
        else if (cardThrownNth == -3)
        {
            cardThrownNth = 1;
        }
        cardThrownImage[cardThrownNth].enabled = true;
        // During a challenge, the slot shows the deck back until AcceptChallenge replaces it with
        // the face.
        if (challenge)
        {
            cardThrownImage[cardThrownNth].sprite = Resources.Load(GameManagerS.deck, typeof(Sprite)) as Sprite;
        }
        else if (InRange(_cardNumber, spriteArray.Length))
        {
            cardThrownImage[cardThrownNth].sprite = spriteArray[_cardNumber];
        }
    }

    void CheckWin(int _highestPlayer)
    {
        // Nothing is scored until rounds passes 1, or 3 when sarRounds is set.
        int count = 1;
        if (GameManagerS.sarRounds)
        {
            count = 3;
        }
        print(GameManagerS.rounds + " ROUNDS");
        if (GameManagerS.rounds > count)
        {
            print(GameManagerS.highestPlayer + " EVALUATED");
            // GameManagerS.highestPlayer holds the previous trick's winner, and a repeat win
            // scores. Under noTrickAce, a repeat win with 14 or 28 before round 13 only records
            // the winner. Example: seat 1 wins trick 2 and is recorded, then wins trick 3, and
            // AddScore awards lap 3.
            if (GameManagerS.highestPlayer == _highestPlayer && GameManagerS.noTrickAce && GameManagerS.rounds != 13)
            {
                if (highest == 14 || highest == 28)
                {
                    GameManagerS.highestPlayer = _highestPlayer;
                }
                else
                {
                    AddScore(_highestPlayer);
                }
            }
            else if (GameManagerS.highestPlayer == _highestPlayer)
            {
                AddScore(_highestPlayer);
            }
            else if (GameManagerS.noAceAce)
            {
                // Under noAceAce, a new winner with 14 or 28 also arms aceOnAce for this client's
                // next throw.
                if (highest == 14 || highest == 28)
                {
                    print("GOT IN");
                    GameManagerS.highestPlayer = _highestPlayer;
                    aceOnAce = true;
                }
                else
                {
                    GameManagerS.highestPlayer = _highestPlayer;
                }
            }
            else
            {
                GameManagerS.highestPlayer = _highestPlayer;
            }
        }
    }

    void AddScore(int _highestPlayer)
    {
        int partner = GameManagerS.nth + 2;
        int nextPlayer = GameManagerS.nth + 1;
        int nextPlayer2 = GameManagerS.nth + 3;
        nextPlayer %= 4;
        nextPlayer2 %= 4;
        partner %= 4;
        // AddScore runs on every client, but only the winner's own client adds the score, sends
        // the partner and opponent updates, and starts collection and the won marker. Every client
        // then resets the winner record and lap.
        if (_highestPlayer == GameManagerS.nth)
        {
            if (GameManagerS.defender)
            {
                print("WHAT");
                timer.DefenderWins();
            }
            GameManagerS.nowScore += GameManagerS.lap;
            StartCoroutine(scoreS.MyScore(GameManagerS.lap));
            photonView.RPC("PartnerScore", GameManagerS.players[partner], GameManagerS.lap);
            photonView.RPC("OpponentScore", GameManagerS.players[nextPlayer], GameManagerS.lap);
            photonView.RPC("OpponentScore", GameManagerS.players[nextPlayer2], GameManagerS.lap);
            photonView.RPC("CollectCards", PhotonTargets.AllBufferedViaServer, _highestPlayer);
            photonView.RPC("DisplayTricks", PhotonTargets.AllBufferedViaServer, GameManagerS.nth);
        }
        GameManagerS.highestPlayer = 5;
        GameManagerS.lap = 0;
    }

    [RPC]
    public void PartnerScore(int score)
    {
        StartCoroutine(scoreS.MyScore(score));
    }

    [RPC]
    public void OpponentScore(int oppScore)
    {
        StartCoroutine(scoreS.OppScore(oppScore));
    }

    [RPC]
    public IEnumerator CollectCards(int _highestPlayer)
    {
        // Every client blocks input while the trick's cards fly to the winner's slot, 0.1 s apart.
        // Only the winner, who leads next, unblocks at the end.
        if (!InRange(_highestPlayer, 4))
            yield break;
        blocker.SetActive(true);
        int _nth = _highestPlayer - GameManagerS.nth;
        if (_nth == -1)
        {
            _nth = 3;
        }
        else if (_nth == -2)
        {
            _nth = 2;
        }
        else if (_nth == -3)
        {
            _nth = 1;
        }
        foreach (Transform t in GameManagerS.thrown)
        {
            StartCoroutine(_CollectCards(t, _nth));
            yield return new WaitForSeconds(0.1f);
        }
        // The list is cleared only after every flight has been started, because each coroutine
        // holds its own card.
        GameManagerS.thrown.Clear();
        if (_highestPlayer == GameManagerS.nth)
        {
            blocker.SetActive(false);
        }
    }

    /// <summary>
    /// With speed*10 at 1 when i reaches 1, the last lerp lands the card exactly on the target, and
    /// the card is then hidden.
    /// </summary>
    IEnumerator _CollectCards(Transform t, int _nth)
    {
        blocker.SetActive(true);
        float i = 0;
        while (i <= 1)
        {
            t.position = Vector3.Lerp(t.position, collectTransform[_nth].position, speed * 10 * i);
            t.rotation = Quaternion.Lerp(t.rotation, collectTransform[_nth].rotation, speed * 10 * i);
            t.localScale = Vector3.Lerp(t.localScale, new Vector3(0.03f, 0.03f, 0.03f), speed * 10 * i);
            yield return null;
            i += Time.deltaTime;
        }
        t.gameObject.SetActive(false);
    }

   

    [RPC]
    public void DisplayTricks(int playernth)
    {
        if (!InRange(playernth, 4))
            return;
        foreach (GameObject g in won)
        {
            g.SetActive(false);
        }
        int _nth = playernth - GameManagerS.nth;
        if (_nth == -1)
        {
            _nth = 3;
        }
        else if (_nth == -2)
        {
            _nth = 2;
        }
        else if (_nth == -3)
        {
            _nth = 1;
        }
        won[_nth].SetActive(true);
    }
}
