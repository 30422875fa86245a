/*
 * Records this object's name as GameManagerS.deck and prints it.
 */
using UnityEngine;

public class CardDeckS : MonoBehaviour
{
	public void SelectDeck(){
		GameManagerS.deck = name ;
		print (name);
	}
}
