// Stand-in for the Flurry analytics plug-in; not the service. Records each event (Events) and prints it.
using System;
using System.Collections.Generic;

public static class Flurry
{
	/// <summary>Each logged event as "name key=value ...".</summary>
	public static readonly List<string> Events = new List<string>();

	private static string _apiKey;

	public static void startSession(string apiKey)
	{
		_apiKey = apiKey;
	}

	public static void logEvent(string eventName, Dictionary<string, string> parameters)
	{
		// Without a session nothing is sent.
		if (_apiKey == null) return;

		string line = eventName;
		if (parameters != null)
		{
			foreach (KeyValuePair<string, string> pair in parameters) line += " " + pair.Key + "=" + pair.Value;
		}
		Events.Add(line);
		Console.WriteLine("[analytics] " + line);
	}
}
