using UnityEngine;


public class TestFacebookLogS : MonoBehaviour {
	
	/// <summary>
	/// Start, LoginFB and Update have empty bodies; calling them has no effect.
	/// </summary>
	void Start () {
		
	}
	

	public void LoginFB(){
			
	}

	void Update () {
		
	}
}
