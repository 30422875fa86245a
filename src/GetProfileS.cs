/*
 * On start, fetches the saved user's profile from the account server, fills the form with it and
 * keeps the email in the static emailOld; on an error nothing is filled.
 */
using UnityEngine;
using UnityEngine.UI;

public class GetProfileS : MonoBehaviour 
{
	public InputField firstName;
	public InputField lastName;
	public Toggle[] gender;
	public InputField email;
	public Text month;
	public Text day;
	public Text year;
	public GameObject messageBoxBG;

	string firstName_;
	string lastName_;
	string birthdate_;
	string gender_;
	string email_;
	public static string emailOld;
	void Start () 
	{
		AccountServer.GetProfile(PlayerPrefs.GetString("UserName"), (error, account) =>
		{
			if(error != null)
			{
				return;
			}
			firstName.text = account.firstName;
			lastName.text = account.lastName;
			foreach(Toggle toggle in gender)
			{
				// Only a toggle whose object name equals the stored gender is turned on; if no
				// toggle name matches, all are turned off.
				toggle.isOn = toggle.name == account.gender;
			}
			email.text = account.email;
			// Splits the month/day/year string that RegisterS builds, so 07/04/1990 fills the
			// labels with 07, 04 and 1990.
			string[] birthday = account.birthday.Split('/');
			month.text = birthday[0];
			day.text = birthday[1];
			year.text = birthday[2];
			emailOld = account.email;
		});
	}
}
