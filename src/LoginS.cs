/*
 * Sends the typed email and password to the account server; on success the returned user name is
 * saved in PlayerPrefs and GameManagerS. The server callback only raises the success or fail flag,
 * and Update handles the flag on a later frame by changing the UI.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Security.Cryptography;

public class LoginS : MonoBehaviour 
{
	public InputField email;
	public InputField password;
	public GameObject messageBox;
	public Text messageBoxText;
	public GameObject homeScreenGrp;
	public GameObject logInGrp;
	public GameObject storeProfile;
	private bool fail = false;
	private bool success = false;
	private string message;

	void Start()
	{
	}

	public void Login()
	{
		messageBox.SetActive(true);
		messageBoxText.text = "Logging in...";
		AccountServer.Login(email.text, password.text, (error, account) =>
		{
			if(error == null)
			{
				PlayerPrefs.SetString("UserName", account.userName);
				GameManagerS.playerName = account.userName;
				success = true;
			}
			else
			{
				fail = true;
			}
		});
	}

	private void Failed()
	{
		print ("FAILED");
		messageBoxText.text = "Login failed \n Incorrect email or password";
	}
	private void Successful()
	{
		messageBox.SetActive(false);
		homeScreenGrp.SetActive(true);
		storeProfile.SetActive(true);
		logInGrp.SetActive(false);
		
		GameManagerS.signIn = true;
	}


	void Update()
	{
		
		// Each flag is handled once and then cleared, so one reply changes the UI only once.
		if(fail)
		{
			Failed();
			fail = false;
		}

		if(success)
		{
			Successful();
			success = false;
		}
	}
}
