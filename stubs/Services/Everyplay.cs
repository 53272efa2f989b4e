// Stand-in for the Everyplay gameplay-recording service. The real service isn't rebuilt here:
// nothing records.
public static class Everyplay
{
	public static bool IsRecording()
	{
		return false;
	}
}
