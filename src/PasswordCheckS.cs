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
	/// Shows the message box with a waiting text. Nothing here closes it again.
	/// </summary>
	public void PasswordCheck()
	{
		messageBoxBG.SetActive (true);
		messageText.text = "Checking info...";
	}
}
