// Stand-in for the SmartFoxServer 2X server that the Sfs2X client talks to. It runs in process, holds no game
// rules and gives no canned answers: it accepts connections while Up, accepts logins to the zone
// "HollywoodDomino", records every extension request, hands it to Handler if one is set, and lets the host or a
// test push extension responses to the client.
using System;
using System.Collections.Generic;
using Sfs2X.Entities.Data;

namespace Sfs2X
{
	public class SentRequest
	{
		public string Command;
		public ISFSObject Params;
	}

	public static class ServerStandIn
	{
		private const string Zone = "HollywoodDomino";

		// When false, Connect answers CONNECTION with success false. Clients already connected stay connected.
		public static bool Up = true;

		// Every extension request sent by a connected client, oldest first.
		public static readonly List<SentRequest> Requests = new List<SentRequest>();

		// Called with each extension request as it is sent (a test may Push an answer from here).
		public static Action<string, ISFSObject> Handler;

		private static List<SmartFox> clients = new List<SmartFox>();
		private static SmartFox current;

		// The parameters of the last request sent with this command, or null.
		public static ISFSObject Last(string command)
		{
			for (int i = Requests.Count - 1; i >= 0; i--) {
				if (Requests[i].Command == command)
					return Requests[i].Params;
			}
			return null;
		}

		// Queues an EXTENSION_RESPONSE (Params "cmd" and "params") to the current client: the last one that
		// connected, else the last one created. It is dispatched at that client's next ProcessEvents. Nothing is
		// sent when that client is not connected. Null parameters arrive as an empty SFSObject.
		public static void Push(string cmd, ISFSObject parameters)
		{
			if (current == null || !current.Connected)
				return;
			ISFSObject copy = parameters != null ? SFSObject.CopyOf(parameters) : new SFSObject();
			current.Deliver(cmd, copy != null ? copy : parameters);
		}

		// Cuts every connected client: each becomes unconnected and gets CONNECTION_LOST.
		public static void DropConnection()
		{
			foreach (SmartFox client in clients) {
				if (client.Connected)
					client.Lose("unknown");
			}
		}

		// Up again, no requests, no handler, no clients.
		public static void Reset()
		{
			foreach (SmartFox client in clients)
				client.Forget();
			clients.Clear();
			current = null;
			Requests.Clear();
			Handler = null;
			Up = true;
		}

		internal static void Register(SmartFox client)
		{
			if (!clients.Contains(client))
				clients.Add(client);
			current = client;
		}

		internal static bool Accept(SmartFox client)
		{
			if (!Up)
				return false;
			Register(client);
			return true;
		}

		internal static bool ZoneExists(string zone)
		{
			return zone == Zone;
		}

		internal static void Receive(string command, ISFSObject parameters)
		{
			SentRequest req = new SentRequest();
			req.Command = command;
			req.Params = parameters;
			Requests.Add(req);
			if (Handler != null)
				Handler(command, parameters);
		}
	}
}
