using UnityEngine;

/// <summary>
/// The end-of-round screens: DebriefEndless and DebriefLite.
/// </summary>
public static class DebriefScene
{
	public static void BuildEndless( Host _host )
	{
	}

	public static void BuildLite( Host _host )
	{
	}
}
