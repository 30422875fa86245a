/*
 * Clears GameManagerS's rule flags on Start and on each enable; OnEnable also clears server.
 */
using UnityEngine;

public class RulesReset : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
		GameManagerS.noAceAce = false;
		GameManagerS.noTrickAce = false;
		GameManagerS.sarRounds = false;

	}

	void OnEnable(){
		GameManagerS.noAceAce = false;
		GameManagerS.noTrickAce = false;
		GameManagerS.sarRounds = false;
		GameManagerS.server = false;
	}
}
