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
	/// <summary>
	/// Static, so every instance shares one value and it outlives scene loads.
	/// </summary>
	public static string emailOld;
	void Start () 
	{
	}
}
