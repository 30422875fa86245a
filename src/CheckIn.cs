/*
 * On start, copies the saved user name into GameManagerS, then shows the join-room panel if Photon
 * is connected or the home screen if not, and shows the store profile in both cases.
 */
using UnityEngine;
using UnityEngine.UI;

public class CheckIn : Photon.MonoBehaviour 
{
	public GameObject singIn;
	public GameObject homeScreen;
	public GameObject joinRoom;
	public GameObject storeProfile;

	void Start () 
	{
		GameManagerS.playerName = PlayerPrefs.GetString ("UserName");
		if (PhotonNetwork.connected) 
		{
			joinRoom.SetActive(true);
		}
		else
		{
			homeScreen.SetActive(true);	
		}
		storeProfile.SetActive(true);
	}
}
