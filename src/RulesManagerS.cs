/*
 * Holds its own two static rule flags, apart from GameManagerS's.
 */
using UnityEngine;

public class RulesManagerS : MonoBehaviour
{
	public static bool noAceAce;
	public static bool noTrickAce;
	
	
	
	void Start(){
		
		
	}
	
	void Update(){
		
	}
}
