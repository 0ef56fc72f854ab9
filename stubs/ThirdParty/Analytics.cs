// Stand-in for the Flurry analytics SDK: writes each event and its parameters to the log, nothing leaves the machine.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class FlurryAnalytics
{
	public static void logEvent(string eventName, Dictionary<string, string> parameters, bool isTimed)
	{
		Debug.Log("Analytics event: " + eventName + Format(parameters));
	}

	public static void endTimedEvent(string eventName, Dictionary<string, string> parameters)
	{
		Debug.Log("Analytics end: " + eventName + Format(parameters));
	}

	static string Format(Dictionary<string, string> parameters)
	{
		return parameters == null ? "" : " " + string.Join(" ", parameters.Select(p => p.Key + "=" + p.Value));
	}
}
