// Stand-in for the game's Everyplay manager (gameplay recording). The real service isn't rebuilt
// here: nothing records, so there is nothing to stop.
public static class EveryplayManager
{
	public static void EveryplayStopRecording()
	{
	}
}
