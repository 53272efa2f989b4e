using UnityEngine;

/// <summary>
/// The Gamble scene, and GamblingTest, the scene of the gambling algorithm's tester.
/// </summary>
public static class GambleScene
{
	public static void Build( Host _host )
	{
	}

	public static void BuildTest( Host _host )
	{
	}
}
