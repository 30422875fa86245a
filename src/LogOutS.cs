/*
 * Logging out deletes the saved user name and reloads the first scene.
 */
using UnityEngine;

using UnityEngine.UI;
using System.Security.Cryptography;

public class LogOutS : MonoBehaviour 
{
	public void LogOut()
	{
		PlayerPrefs.DeleteKey("UserName");
		Application.LoadLevel(0);
	}
}
