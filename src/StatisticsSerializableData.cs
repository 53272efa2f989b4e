using System;

[Serializable]
public class StatisticsSerializableData
{
	public bool isTutorialWatched;
	public bool IsAppRated;
	public int amountOfLaunches;
	/// <summary>
	/// The launch at which the rate-us popup was last shown.
	/// </summary>
	public int RateAppShownAt;

	public bool IsTutorialWatched()
	{
		return isTutorialWatched;
	}

	public int GetAmountOfLaunches()
	{
		return amountOfLaunches;
	}
}
