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
	}
}
