/*
 * Checks the sign-up form in a fixed order and shows the first problem found in the message box.
 * It then builds an Account and sends it to the account server. Birthday labels reading 00 or 0000
 * count as unset, and the birthday is stored as month/day/year. The Facebook id is added only when
 * a Facebook session is active. On success the sign-up group is hidden and the text fields are
 * cleared.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Security.Cryptography;

public class RegisterS : MonoBehaviour 
{
	public GameObject profileInformationScrollView;
	public InputField firstName;
	public InputField lastName;
	public InputField userName;
	public Toggle[] gender;
	public InputField email;
	public InputField password;
	public InputField passwordConfirm;
	public Text messageBoxText;
	public GameObject messageBox;
	public GameObject signUpGrp;
	public Toggle agree;
	public Text month;
	public Text day;
	public Text year;
	private string genderText;
	public void Register()
	{
		if(firstName.text == string.Empty)
		{
			messageBox.SetActive(true);
			messageBoxText.text = "Please fill up your first name";
		}
		else if(lastName.text == string.Empty)
		{
			messageBox.SetActive(true);
			messageBoxText.text = "Please fill up your last name";
		}
		else
		{
			// If several gender toggles are on, the last one in the array wins; if none is on,
			// genderText keeps its earlier value, which is null at first.
			foreach(Toggle gen in gender)
			{
				if(gen.isOn)
				{
					genderText = gen.name;
				}
			}
			
			if(email.text == string.Empty)
			{
				messageBox.SetActive(true);
				messageBoxText.text = "Please fill up your email";
			}
			else if(month.text == "00")
			{
				messageBox.SetActive(true);
				messageBoxText.text = "Birthday not properly filled up";
			}
			else if(day.text == "00")
			{
				messageBox.SetActive(true);
				messageBoxText.text = "Birthday not properly filled up";
			}
			else if(year.text == "0000")
			{
				messageBox.SetActive(true);
				messageBoxText.text = "Birthday not properly filled up";
			}
			else if(!agree.isOn)
			{
				messageBox.SetActive(true);
				messageBoxText.text = "Please accept the \n Terms of Serveice \n and Privacy Policy";
			}
			else
			{
				// The password check comes after every other check, and an empty password is
				// reported as a mismatch as well.
				if((password.text == passwordConfirm.text) && (password.text != string.Empty))
				{
					messageBox.SetActive(true);
					messageBoxText.text = "Signing up...";
					Account account = new Account();
					account.userName = userName.text;
					account.email = email.text;
					account.password = password.text;
					account.firstName = firstName.text;
					account.lastName = lastName.text;
					account.gender = genderText;
					account.birthday = month.text + "/" + day.text + "/" + year.text;
					if(FB.IsLoggedIn)
					{
						account.facebookId = FB.UserId;
					}
					AccountServer.Register(account, (error, registered) =>
					{
						if(error == null)
						{
							messageBoxText.text = "Sign up successful";
							signUpGrp.SetActive(false);
							ClearRegistry();
						}
						else
						{
							messageBoxText.text = error;
						}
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
	

	/// <summary>
	/// Clears only the text inputs; the gender toggles, birthday labels and agree toggle keep their
	/// state.
	/// </summary>
	public void ClearRegistry()
	{
		firstName.text = string.Empty;
		lastName.text = string.Empty;
		userName.text = string.Empty;
		email.text = string.Empty;
		password.text = string.Empty;
		passwordConfirm.text = string.Empty;
	}
}
