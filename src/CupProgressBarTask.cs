/*
 * Holds one progress bar step: its score bounds and the points gained past start.
 */
using UnityEngine;

public class CupProgressBarTask 
{	
	public int start; 
	public int end; 
	public int score; 

	public CupProgressBarTask(int _start, int _end, int _score)
	{
		start = _start;
		end = _end;
		score = _score; 
	}
}
