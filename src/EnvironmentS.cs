/*
 * Records this object's name as the selected GameManagerS.environment value.
 */
using UnityEngine;

public class EnvironmentS : MonoBehaviour
{
	public void SelectEnvironment(){
		GameManagerS.environment = name ;
	}
}
