// Stand-in for the Google Analytics plug-in (CGoogleAnalytics): the web service is the host's, so each hit is
// printed as it would be sent.
using System;
using UnityEngine;

public class CGoogleAnalytics : MonoBehaviour
{
	public Analytics analytics = new Analytics();

	public class Analytics
	{
		public void TrackSession(bool start) { Console.WriteLine("analytics session " + (start ? "start" : "end")); }
		public void TrackAppview(string screen) { Console.WriteLine("analytics appview " + screen); }
		public void TrackEvent(string category, string label, string action, int value) { Console.WriteLine("analytics event " + category + " " + label + " " + action + " " + value); }
	}
}
