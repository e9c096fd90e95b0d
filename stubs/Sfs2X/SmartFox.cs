// Stand-in for the SmartFoxServer 2X client (Sfs2X): the SmartFox connection object. It talks to ServerStandIn in
// process and never opens a network connection (the host name given to Connect is not contacted). Events are
// queued and dispatched, in order, only when ProcessEvents is called.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Sfs2X.Core;
using Sfs2X.Requests;
using Sfs2X.Entities.Data;
using Sfs2X.Util;

namespace Sfs2X
{
	public class SmartFox
	{
		private bool useReconnection;
		private bool connected;
		private ConfigData config;
		private Queue<BaseEvent> queue = new Queue<BaseEvent>();
		private Dictionary<string, List<EventListenerDelegate>> listeners = new Dictionary<string, List<EventListenerDelegate>>();

		public SmartFox(bool useReconnection)
		{
			this.useReconnection = useReconnection;
			ThreadSafeMode = true;
			ServerStandIn.Register(this);
		}

		/// <summary>
		/// This stub stores ThreadSafeMode but ignores it, so events always wait for ProcessEvents.
		/// The real client dispatches them as soon as they arrive when this is false.
		/// </summary>
		public bool ThreadSafeMode { get; set; }

		public bool IsConnected { get { return connected; } }

		public ConfigData Config { get { return config; } }

		public void AddEventListener(string eventType, EventListenerDelegate listener)
		{
			List<EventListenerDelegate> list;
			if (!listeners.TryGetValue(eventType, out list)) {
				list = new List<EventListenerDelegate>();
				listeners[eventType] = list;
			}
			list.Add(listener);
		}

		public void Connect(string host, int port)
		{
			if (connected)
				return;
			if (ServerStandIn.Accept(this)) {
				connected = true;
				Raise(SFSEvent.CONNECTION, "success", true);
			}
			else {
				Raise(SFSEvent.CONNECTION, "success", false);
			}
		}

		public void Disconnect()
		{
			if (!connected)
				return;
			Lose("manual");
		}

		public void Send(IRequest request)
		{
			if (!connected || request == null)
				return;
			LoginRequest login = request as LoginRequest;
			if (login != null) {
				if (ServerStandIn.ZoneExists(login.zoneName)) {
					Raise(SFSEvent.LOGIN, "zone", login.zoneName);
				}
				else {
					Hashtable args = new Hashtable();
					args["errorCode"] = (short)2;
					args["errorMessage"] = "Zone does not exist: " + login.zoneName;
					queue.Enqueue(new SFSEvent(SFSEvent.LOGIN_ERROR, args));
				}
				return;
			}
			ExtensionRequest ext = request as ExtensionRequest;
			if (ext != null)
				ServerStandIn.Receive(ext.command, SFSObject.CopyOf(ext.parameters));
		}

		// Reads <SmartFoxConfig> with its ip, port and zone elements.
		public void LoadConfig(string filePath, bool connectOnSuccess)
		{
			ConfigData data = null;
			try {
				XMLNode root = new XMLParser().Parse(File.ReadAllText(filePath));
				XMLNode cfg = (root["SmartFoxConfig"] as XMLNodeList)[0] as XMLNode;
				data = new ConfigData();
				data.Host = Text(cfg, "ip");
				data.Port = int.Parse(Text(cfg, "port"));
				data.Zone = Text(cfg, "zone");
				if (data.Host == null || data.Zone == null)
					data = null;
			}
			catch (Exception) {
				data = null;
			}
			if (data == null) {
				Raise(SFSEvent.CONFIG_LOAD_FAILURE, "message", "Could not load config file " + filePath);
				return;
			}
			config = data;
			Raise(SFSEvent.CONFIG_LOAD_SUCCESS, "config", data);
			if (connectOnSuccess)
				Connect(data.Host, data.Port);
		}

		private static string Text(XMLNode node, string name)
		{
			XMLNodeList list = node[name] as XMLNodeList;
			if (list == null || list.Count == 0)
				return null;
			return (list[0] as XMLNode)["_text"] as string;
		}

		public void ProcessEvents()
		{
			// Only the events queued before this call; what the listeners cause waits for the next call.
			int count = queue.Count;
			for (int i = 0; i < count && queue.Count > 0; i++) {
				BaseEvent evt = queue.Dequeue();
				List<EventListenerDelegate> list;
				if (!listeners.TryGetValue(evt.Type, out list))
					continue;
				foreach (EventListenerDelegate listener in list.ToArray())
					listener(evt);
			}
		}

		// Called by ServerStandIn.

		internal bool Connected { get { return connected; } }

		internal void Lose(string reason)
		{
			connected = false;
			Raise(SFSEvent.CONNECTION_LOST, "reason", reason);
		}

		internal void Forget()
		{
			connected = false;
			queue.Clear();
		}

		internal void Deliver(string cmd, ISFSObject parameters)
		{
			Hashtable args = new Hashtable();
			args["cmd"] = cmd;
			args["params"] = parameters;
			queue.Enqueue(new SFSEvent(SFSEvent.EXTENSION_RESPONSE, args));
		}

		private void Raise(string type, string key, object value)
		{
			Hashtable args = new Hashtable();
			args[key] = value;
			queue.Enqueue(new SFSEvent(type, args));
		}
	}
}
