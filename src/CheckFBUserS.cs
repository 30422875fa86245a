/*
 * Checks whether the current Facebook user already has an account on the account server. If the
 * user is not logged in to Facebook, it shows a message and stops. If an account is found, it
 * shows the password box and enter button; otherwise it shows the server error and asks the user
 * to sign up.
 */
using UnityEngine;
using UnityEngine.UI;

public class CheckFBUserS : MonoBehaviour 
{
	public GameObject messageBoxBG;
	public Text messageBoxText;
	public GameObject passwordBox;
	public GameObject enterButton;
	public string message;

	void Start()
	{
	}

	public void CheckFBUser()
	{
		if(!FB.IsLoggedIn)
		{
			messageBoxBG.SetActive(true);
			messageBoxText.text = "Please log in to Facebook first";
			return;
		}
		AccountServer.FindFacebookUser(FB.UserId, (error, account) =>
		{
			if(error == null)
			{
				passwordBox.SetActive(true);
				enterButton.SetActive(true);
			}
			else
			{
				messageBoxBG.SetActive(true);
				messageBoxText.text = error + " \n Please sign up";
			}
		});
	}
}
