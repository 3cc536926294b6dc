// Stand-in for the Unity engine: the analytics service, which prints each event it is sent.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Analytics
{
	public static class Analytics
	{
		public static void CustomEvent(string customEventName)
		{
			Engine.Print("Analytics: " + customEventName);
		}

		public static void CustomEvent(string customEventName, IDictionary<string, object> eventData)
		{
			Engine.Print("Analytics: " + customEventName + " {" + string.Join(", ", eventData.Select(d => d.Key + "=" + d.Value)) + "}");
		}
	}
}
