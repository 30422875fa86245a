// Stand-in for Photon's classic networking API (PUN), not Photon: one local client and no relay
// server. An RPC whose target includes the local player runs at once on the [RPC] method of that
// name on the view's GameObject; every RPC meant for another player is kept in PhotonNetwork.sent
// for the host to read. Connection, room, master client and the players are the host's to set.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class RPC : System.Attribute { }

public enum PhotonTargets { AllBufferedViaServer, OthersBuffered }

public class PhotonPlayer
{
	public ExitGames.Client.Photon.Hashtable customProperties = new ExitGames.Client.Photon.Hashtable();

	public void SetCustomProperties(ExitGames.Client.Photon.Hashtable propertiesToSet)
	{
		foreach (KeyValuePair<object, object> property in propertiesToSet)
		{
			customProperties[property.Key] = property.Value;
		}
	}
}

public class Room
{
	public ExitGames.Client.Photon.Hashtable customProperties = new ExitGames.Client.Photon.Hashtable();
}

/// <summary>
/// An RPC sent to other players: the method, the target (a PhotonTargets or a PhotonPlayer) and
/// the arguments.
/// </summary>
public class SentRPC
{
	public string method;
	public object target;
	public object[] args;
	public bool buffered;
}

public static class PhotonNetwork
{
	public static bool connected, inRoom, isMasterClient;
	public static Room room = new Room();
	public static PhotonPlayer player = new PhotonPlayer();
	public static PhotonPlayer[] playerList = new PhotonPlayer[0];
	public static List<SentRPC> sent = new List<SentRPC>();

	/// <summary>
	/// Enters the room the host has set up and sends OnJoinedRoom to the active behaviours.
	/// </summary>
	public static void JoinRoom(string roomName)
	{
		inRoom = true;
		PlayerLoop.Broadcast("OnJoinedRoom");
	}

	/// <summary>
	/// Drops the buffered RPCs that the player sent; only the local player's are here.
	/// </summary>
	public static void RemoveRPCs(PhotonPlayer targetPlayer)
	{
		if (targetPlayer == player)
		{
			sent.RemoveAll(rpc => rpc.buffered);
		}
	}
}

public class PhotonView : UnityEngine.MonoBehaviour
{
	public void RPC(string methodName, PhotonTargets target, params object[] parameters)
	{
		PhotonNetwork.sent.Add(new SentRPC { method = methodName, target = target, args = parameters, buffered = target.ToString().Contains("Buffered") });
		if (target.ToString().StartsWith("All"))
		{
			Run(methodName, parameters);
		}
	}

	public void RPC(string methodName, PhotonPlayer targetPlayer, params object[] parameters)
	{
		if (targetPlayer == PhotonNetwork.player)
		{
			Run(methodName, parameters);
		}
		else
		{
			PhotonNetwork.sent.Add(new SentRPC { method = methodName, target = targetPlayer, args = parameters });
		}
	}

	void Run(string methodName, object[] parameters)
	{
		foreach (Component component in gameObject.components)
		{
			UnityEngine.MonoBehaviour behaviour = component as UnityEngine.MonoBehaviour;
			MethodInfo method = behaviour == null ? null : behaviour.Method(methodName);
			if (method != null && method.IsDefined(typeof(RPC), false))
			{
				behaviour.Call(method, parameters);
				return;
			}
		}
		Debug.Log("PhotonView: no [RPC] method " + methodName);
	}
}

namespace Photon
{
	public class MonoBehaviour : UnityEngine.MonoBehaviour
	{
		/// <summary>
		/// The view on this object, added the first time it is asked for.
		/// </summary>
		public PhotonView photonView
		{
			get { return GetComponent<PhotonView>() ?? gameObject.AddComponent<PhotonView>(); }
		}
	}
}

namespace ExitGames.Client.Photon
{
	/// <summary>
	/// A missing key reads as null.
	/// </summary>
	public class Hashtable : Dictionary<object, object>
	{
		public new object this[object key]
		{
			get { object value; TryGetValue(key, out value); return value; }
			set { base[key] = value; }
		}
	}
}
