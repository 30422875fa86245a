using UnityEngine;

/// <summary>
/// Has no behaviour; Start is empty.
/// </summary>
public class Splash2 : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
	
	}
}
