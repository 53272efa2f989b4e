// Stand-in for the analytics service. The real service isn't rebuilt here: a screen's name is
// only logged.
using UnityEngine;

public static class AnalyticsManager
{
	public static void SendAnalyticsNavigation(string _screen)
	{
		Debug.Log("analytics: navigation " + _screen);
	}
}
