/*
 * Asks the account server to send a password reset mail to the typed address. A coroutine shows a
 * waiting text every frame until the callback sets done, then shows the reply and clears done for
 * the next request.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class PasswordResetS : MonoBehaviour 
{
	public Text emailTo;
	public GameObject messageBoxBG;
	public Text messageBoxText;
	private string message;
	private bool success = false;
	private bool done = false;

	public void ResetPassword()
	{
		messageBoxBG.SetActive(true);
		StartCoroutine(Checking());
		AccountServer.SendPasswordReset(emailTo.text, (error, account) =>
		{
			success = error == null;
			message = success ? "A password reset mail \n has been sent" : error;
			done = true;
		});
	}
	
	private IEnumerator Checking()
	{
		while (!done) {
			print ("SS");
			messageBoxText.text = "Checking email";
			yield return null;
		}
		messageBoxText.text = message;
		done = false;

	}
}
