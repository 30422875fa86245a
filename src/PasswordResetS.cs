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
	}
	
	/// <summary>
	/// Shows the waiting text each frame until done, then message. Resets done for the next check.
	/// </summary>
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
