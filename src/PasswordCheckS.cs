using UnityEngine;
using UnityEngine.UI;

public class PasswordCheckS : MonoBehaviour 
{
	
	private string password;
	public InputField passwordInput;
	
	public GameObject updateInfo;
	public GameObject passwordBox;
	public GameObject profileInfo;
	public GameObject messageBoxBG;
	public GameObject changePassword;
	
	public Text messageText;
	private bool isCorrect = false;

	void Start()
	{
	}

	/// <summary>
	/// Shows the message box with a waiting text while the server checks the password; a right one
	/// closes the boxes and opens updateInfo.
	/// </summary>
	public void PasswordCheck()
	{
		messageBoxBG.SetActive (true);
		messageText.text = "Checking info...";
		AccountServer.CheckPassword(PlayerPrefs.GetString("UserName"), passwordInput.text, (error, account) =>
		{
			isCorrect = error == null;
			if(isCorrect)
			{
				messageBoxBG.SetActive(false);
				passwordBox.SetActive(false);
				updateInfo.SetActive(true);
			}
			else
			{
				messageText.text = error;
			}
		});
	}
}
