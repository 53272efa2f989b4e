using UnityEngine;

/// <summary>
/// The CoinsStore scene.
/// </summary>
public static class CoinsStoreScene
{
	public static void Build( Host _host )
	{
	}
}
