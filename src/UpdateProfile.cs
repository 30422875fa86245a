/*
 * Checks the profile form, builds an Account from its fields and sends it to AccountServer under
 * the stored "UserName". Progress and the result are shown in the message box.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpdateProfile : MonoBehaviour {
	public InputField firstName;
	public InputField lastName;
	public Toggle[] gender;
	public InputField email;
	private string genderText;
	public Text month;
	public Text day;
	public Text year;
	public GameObject messageBox;
	public Text messageBoxText;
	public GameObject profileInfo;
	public GameObject homeScreen;
	public bool emailchange;

	public void ProfileUpdate(){
		if(firstName.text==string.Empty){
			messageBox.SetActive(true);
			messageBoxText.text = "Please fill up your first name";
			return;
		}else if(lastName.text == string.Empty)
		{
			messageBox.SetActive(true);
			messageBoxText.text = "Please fill up your last name";
			return;

		}

		// If several toggles are on, the last one in array order wins. With none on, genderText
		// keeps its earlier value.
		foreach(Toggle toggle in gender) {
			if(toggle.isOn){
				genderText = toggle.name;

			}
		}
		
		if(email.text==string.Empty){
			messageBox.SetActive(true);
			messageBoxText.text = "Please fill up your email";
			return;
		}
		// Once set, emailchange stays true for later calls on this component, so from then on the
		// email is always included.
		if(GetProfileS.emailOld != email.text){

			emailchange = true;
		}


		messageBox.SetActive(true);
		messageBoxText.text = "Updating profile...";
		Account account = new Account();
		account.firstName = firstName.text;
		account.lastName = lastName.text;
		account.gender = genderText;
		account.birthday = month.text + "/" + day.text + "/" + year.text;
		if(emailchange){
			account.email = email.text;
		}
		// On success, emailOld takes the server's returned email, so the next call compares
		// against it.
		AccountServer.UpdateProfile(PlayerPrefs.GetString("UserName"), account, (error, updated) => {
			if(error == null){
				GetProfileS.emailOld = updated.email;
				messageBoxText.text = "Profile updated";
			}else{
				messageBoxText.text = error;
			}
		});

	}

}
