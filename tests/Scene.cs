using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Does the engine's part for a test: each test starts with the static state of the game and of
/// the stand-ins reset, builds its scene's objects and steps the frames.
/// </summary>
public abstract class Scene
{
	static readonly Dictionary<FieldInfo, object> initial = new Dictionary<FieldInfo, object>();

	static Scene()
	{
		foreach (Type type in new Type[] { typeof(GameManagerS), typeof(GetProfileS), typeof(PlayerPrefs), typeof(PlayerLoop), typeof(GameObject),
			typeof(Application), typeof(Input), typeof(Time), typeof(Screen), typeof(EventSystem), typeof(PhotonNetwork), typeof(FB), typeof(AccountServer) })
		{
			foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
			{
				if (!field.IsLiteral && !field.IsInitOnly)
				{
					initial[field] = field.GetValue(null);
				}
			}
		}
	}

	/// <summary>
	/// Gives each static field its first value again, or a new empty one of the same type.
	/// </summary>
	protected Scene()
	{
		foreach (KeyValuePair<FieldInfo, object> field in initial)
		{
			object value = field.Value;
			if (value is Array)
			{
				value = ((Array)value).Clone();
			}
			else if (value != null && !(value is string) && !value.GetType().IsValueType)
			{
				value = Activator.CreateInstance(value.GetType());
			}
			field.Key.SetValue(null, value);
		}
		Environment.SetEnvironmentVariable("http_proxy", null);
	}

	/// <summary>
	/// A script on its own inactive object, as the scene's inspector links it: each empty GameObject
	/// or component field gets an inactive object of its own, each empty array of them four, each
	/// empty array of sprites fifteen blank ones and of clips four two-second ones; the scripts
	/// among them are linked the same way.
	/// </summary>
	protected static T Make<T>(string name) where T : Component, new()
	{
		return (T)Wire(new GameObject(name).AddComponent<T>());
	}

	static Component Wire(Component script)
	{
		foreach (FieldInfo field in script.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
		{
			Type type = field.FieldType.IsArray ? field.FieldType.GetElementType() : field.FieldType;
			bool part = type == typeof(GameObject) || type.IsSubclassOf(typeof(Component));
			if (field.GetValue(script) != null || !(part || field.FieldType.IsArray && (type == typeof(Sprite) || type == typeof(AudioClip))))
			{
				continue;
			}
			if (!field.FieldType.IsArray)
			{
				field.SetValue(script, Part(type, field.Name));
				continue;
			}
			Array parts = Array.CreateInstance(type, type == typeof(Sprite) ? 15 : 4);
			for (int i = 0; i < parts.Length; i++)
			{
				parts.SetValue(Part(type, field.Name + i), i);
			}
			field.SetValue(script, parts);
		}
		return script;
	}

	static object Part(Type type, string name)
	{
		if (type == typeof(Sprite) || type == typeof(AudioClip))
		{
			return type == typeof(Sprite) ? (object)new Sprite { name = name } : new AudioClip { name = name, length = 2f };
		}
		GameObject part = new GameObject(name);
		if (type == typeof(GameObject) || type == typeof(Transform))
		{
			return type == typeof(GameObject) ? (object)part : part.transform;
		}
		Component component = (Component)typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(type).Invoke(part, null);
		return type.Namespace == null ? Wire(component) : component;
	}

	/// <summary>
	/// Delivers to script the last RPC of that name sent to another player, as the network would.
	/// </summary>
	protected static void Deliver(MonoBehaviour script, string method)
	{
		object result = script.GetType().GetMethod(method).Invoke(script, PhotonNetwork.sent.FindLast(rpc => rpc.method == method).args);
		if (result is IEnumerator)
		{
			script.StartCoroutine((IEnumerator)result);
		}
	}

	protected static void Frames(int count)
	{
		for (int i = 0; i < count; i++)
		{
			PlayerLoop.Step(0.1f);
		}
	}

	/// <summary>
	/// Steps frames in real time until done holds, for at most ten seconds.
	/// </summary>
	protected static bool FramesUntil(Func<bool> done)
	{
		for (DateTime end = DateTime.Now.AddSeconds(10); !done() && DateTime.Now < end; Thread.Sleep(10))
		{
			PlayerLoop.Step(0.1f);
		}
		return done();
	}

	/// <summary>
	/// Points http_proxy at an HTTP server on this machine that answers every request with a body,
	/// or, with answer false, at a closed port.
	/// </summary>
	protected static void Proxy(bool answer)
	{
		TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port);
		if (!answer)
		{
			listener.Stop();
			return;
		}
		new Thread(() =>
		{
			while (true)
			{
				using (TcpClient client = listener.AcceptTcpClient())
				{
					StreamReader reader = new StreamReader(client.GetStream());
					while (reader.ReadLine() != string.Empty) { }
					StreamWriter writer = new StreamWriter(client.GetStream());
					writer.Write("HTTP/1.1 200 OK\r\nContent-Length: 2\r\nConnection: close\r\n\r\nok");
					writer.Flush();
				}
			}
		}) { IsBackground = true }.Start();
	}
}
