/*
 * A serializable record of a level's file name, carried by LevelSummaryMessage.
 */
using System;

[Serializable]
public class LevelSummary
{
	public string filename;
}
