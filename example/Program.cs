using System;
using System.Threading;
using UnityEngine;

/// <summary>
/// The start: does the engine's part for the first scene, the splash, and no more. It builds the
/// splash scene's objects, steps frames in real time until the splash opens the login or asks for
/// level "Main", or fifteen seconds pass, and prints what the player would see.
/// </summary>
public static class Program
{
	public static void Main()
	{
		GameObject splashObject = new GameObject("SplashScreen");
		splashObject.AddComponent<AudioSource>().clip = new AudioClip { name = "Intro", length = 3f };
		splashObject.AddComponent<VideoTexture_Lite>();
		SplashScreenS splash = splashObject.AddComponent<SplashScreenS>();
		splash.LogInCanvas = new GameObject("LogInCanvas");
		splash.CheckingConnectionMessageObject = new GameObject("CheckingConnectionMessage");
		splashObject.SetActive(true);
		Console.WriteLine("Splash: the intro plays (" + splash.audio.clip.length + " s) while the connection is checked");

		float time = 0;
		for (; time < 15 && !splash.LogInCanvas.activeSelf && Application.loadedLevelName == null; time += 0.05f)
		{
			PlayerLoop.Step(0.05f);
			Thread.Sleep(50);
		}
		Console.WriteLine("After " + time.ToString("0.0") + " s:");
		Console.WriteLine("  intro finished: " + splash.didFinishIntro + ", video playing: " + splash.GetComponent<VideoTexture_Lite>().enabled);
		Console.WriteLine("  connection message shown: " + splash.CheckingConnectionMessageObject.activeSelf);
		if (splash.LogInCanvas.activeSelf)
		{
			Console.WriteLine("  the login canvas is open: the player signs in or signs up");
		}
		else if (Application.loadedLevelName != null)
		{
			Console.WriteLine("  loading level " + Application.loadedLevelName + " for " + GameManagerS.playerName);
		}
		else
		{
			Console.WriteLine("  no connection: the splash stays and waits");
		}
	}
}
