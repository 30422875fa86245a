/*
 * Shows the room's rules. The custom properties Rule1 to Rule3 are read in their string form and
 * compared to True; they turn on marker objects and choose the rules text and sarRounds.
 * OnJoinedRoom also copies Rule1 and Rule2 into GameManagerS.noAceAce and noTrickAce, while Start
 * sets only the markers, text and sarRounds.
 */
using UnityEngine;
using UnityEngine.UI;

public class RulesS : Photon.MonoBehaviour
{
	public GameObject[] rules;
	public Text RulesText;


void OnEnable(){
		}
	
	// Use this for initialization
	void Start ()
	{
	// Handles a room that was already joined when this object started; later joins go through
	// OnJoinedRoom.
	if(PhotonNetwork.inRoom){
		if(PhotonNetwork.room.customProperties[ "Rule1" ].ToString() == "True"){
			rules[0].SetActive(true);
		}
		if(PhotonNetwork.room.customProperties[ "Rule2" ].ToString() == "True"){
			rules[1].SetActive(true);
		}
		// The third marker is shown in every room, whatever the properties say.
		rules[2].SetActive(true);
		// Rule3 selects five Sar rounds instead of three.
		if(PhotonNetwork.room.customProperties[ "Rule3" ].ToString() == "True"){
			RulesText.text = "No Ace on Ace \n No trick with Ace \n 5 Rounds Sar";
			GameManagerS.sarRounds = true;
		}else{
			RulesText.text = "No Ace on Ace \n No trick with Ace \n 3 Rounds Sar";
			GameManagerS.sarRounds = false;
		}
		}
	}
	
	
	
	
	
	
	
	void OnJoinedRoom(){
		if(PhotonNetwork.room.customProperties[ "Rule1" ].ToString() == "True"){
			rules[0].SetActive(true);
			GameManagerS.noAceAce = true;
		}
		if(PhotonNetwork.room.customProperties[ "Rule2" ].ToString() == "True"){
			rules[1].SetActive(true);
			GameManagerS.noTrickAce = true;
		}
		rules[2].SetActive(true);
		if(PhotonNetwork.room.customProperties[ "Rule3" ].ToString() == "True"){
			RulesText.text = "No Ace on Ace \n No trick with Ace \n 5 Rounds Sar";
			GameManagerS.sarRounds = true;
		}else{
			RulesText.text = "No Ace on Ace \n No trick with Ace \n 3 Rounds Sar";
			GameManagerS.sarRounds = false;
		}
	}
}
