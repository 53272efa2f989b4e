namespace Gambling
{
	public static class GamblingProbabilitySequence
	{
		/// <summary>
		/// The chance of a new character at each step; the step moves on with every character gained.
		/// </summary>
		public static float[] probabilities =
		{
			1f, 0.95f, 0.9f, 0.85f, 0.8f, 0.75f, 0.7f, 0.65f, 0.6f, 0.55f,
			0.5f, 0.45f, 0.4f, 0.35f, 0.3f, 0.25f, 0.2f, 0.15f, 0.1f
		};
	}
}
