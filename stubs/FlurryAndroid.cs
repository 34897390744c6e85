// Stand-in for the analytics plug-in (not the plug-in itself): keeps each logged event with its
// parameters in memory and writes it to the log; onStartSession / onEndSession mark the session.
using System.Collections.Generic;
using UnityEngine;

public static class FlurryAndroid
{
	public class LoggedEvent
	{
		public string name;
		public Dictionary<string, string> parameters;
		public bool timed;
	}

	public static readonly List<LoggedEvent> events = new List<LoggedEvent>();
	public static bool sessionOpen;
	public static string apiKey;

	public static void onStartSession(string key)
	{
		apiKey = key;
		sessionOpen = true;
		Debug.Log("Flurry session started");
	}

	public static void onEndSession()
	{
		sessionOpen = false;
		Debug.Log("Flurry session ended");
	}

	public static void logEvent(string eventName, bool isTimed) { logEvent(eventName, new Dictionary<string, string>(), isTimed); }

	public static void logEvent(string eventName, Dictionary<string, string> parameters, bool isTimed)
	{
		LoggedEvent e = new LoggedEvent();
		e.name = eventName;
		e.parameters = new Dictionary<string, string>(parameters);
		e.timed = isTimed;
		events.Add(e);
		List<string> pairs = new List<string>();
		foreach (KeyValuePair<string, string> p in parameters) pairs.Add(p.Key + "=" + p.Value);
		Debug.Log("Flurry event " + eventName + (pairs.Count > 0 ? " {" + string.Join(", ", pairs) + "}" : ""));
	}
}
