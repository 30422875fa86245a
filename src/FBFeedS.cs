/*
 * Shows the login object when signed out, otherwise requests a feed post.
 */
using UnityEngine;

public class FBFeedS : MonoBehaviour {
	public GameObject login;
	public void FBFeed () {
		if(!FB.IsLoggedIn) {
			login.SetActive(true);
		}
		else {
			GameManagerS.CallFBFeed();
		}
	}
}
