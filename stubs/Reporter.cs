// Stand-in for the Reporter log viewer, not the viewer: it keeps the lines logged since it woke
// and OnGUIDraw writes them out to the console instead of drawing them.
using System;
using System.Collections.Generic;
using UnityEngine;

public class Reporter : MonoBehaviour
{
	public List<string> logs = new List<string>();

	void Awake()
	{
		Application.RegisterLogCallback(logs.Add);
	}

	public void OnGUIDraw()
	{
		foreach (string line in logs)
		{
			Console.WriteLine(line);
		}
	}
}
