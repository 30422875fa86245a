using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;

public class ChangePassword : MonoBehaviour {
	public InputField newPassword;
	public InputField reEnterPassword;
	public GameObject messageBox;
	public Text messageBoxText;
	public GameObject changePassword;
	public GameObject homeScreenGrp;
	private bool isSuccessful = false;
	
	/// <summary>
	/// Checks the input, then asks the server to change the password and reports its reply. The
	/// empty check comes first, so two empty fields never count as a match.
	/// </summary>
	public void PasswordChange()
	{
		// An empty new password is reported before the two entries are compared.
		if(newPassword.text == string.Empty)
		{
			messageBox.SetActive(true);
			messageBoxText.text = "New Password needs to be filled";
		}
		else 
		{
			if(newPassword.text == reEnterPassword.text)
			{
				messageBox.SetActive(true);
				messageBoxText.text = "Changing password";
				AccountServer.ChangePassword(PlayerPrefs.GetString("UserName"), newPassword.text, (error, account) =>
				{
					isSuccessful = error == null;
					messageBoxText.text = isSuccessful ? "Password changed" : error;
				});
			}
			else
			{
				messageBox.SetActive(true);
				messageBoxText.text = "Passwords do not match";
			}
		}
	}
}
