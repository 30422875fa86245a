using UnityEngine;


public class TestFacebookLogS : MonoBehaviour {
	
	/// <summary>
	/// LoginFB signs the player in to Facebook; Start and Update have empty bodies.
	/// </summary>
	void Start () {
		
	}
	

	public void LoginFB(){
		FB.Login("email");
	}

	void Update () {
		
	}
}
