public static class ArcadeCupSequence
{
	/// <summary>
	/// The score at which each cup is won, the first one at 0.
	/// </summary>
	public static int[] cups = { 0, 10, 30, 60, 100, 150, 220 };

	/// <summary>
	/// The index of the highest cup not above the score.
	/// </summary>
	public static int GetCupForHighscore(int _score)
	{
		for (int i = cups.Length - 1; i > 0; i--)
		{
			if (cups[i] <= _score)
			{
				return i;
			}
		}
		return 0;
	}
}
