/*
 * Animates one cup progress step in the debrief. Initialize sets the labels, the cup sprites and
 * the bar's target position, and OnFadedIn then fills the bar over about one second. When filling
 * ends the bar waits half a second and raises one of its two callbacks. It raises the achievement
 * callback when the target score reached the end bound.
 */
using UnityEngine;
using System.Collections;

public class DebriefingArcadeCupProgressbar : MonoBehaviour
{
	public Animator animatorComponent; 
	public TextMesh currentCupLabel; 
	public TextMesh nextCupLabel; 
	public Transform progressTransform; 
	public Transform endPointTransform; 
	public ParticleSystem particles;
	public Sprite[] cupSprites; 
	public SpriteRenderer currentCup; 
	public SpriteRenderer nextCup; 

	private bool achievement = false; 
	private float targetx = 0.0f; 
	private int indexOfNextCup = 0; 

	public CupProgressbarDelegate onProgressComplete { get; set; }
	public CupProgressbarDelegate onProgressCompleteWithAchievement { get; set; }

	/// <summary>
	/// Set in SetupCupSprites to the cup index of the end score.
	/// </summary>
	public int GetIndexOfNextCupSprite() { return indexOfNextCup; } 

	public void Initialize(int _start, int _end, int _score)
	{

		currentCupLabel.text = _start.ToString();
		nextCupLabel.text = _end.ToString(); 
	
		targetx = GetXonProgressLine (_start, _end, _score);
		// True when the target meets the end bound; full tasks from the debrief pass a target
		// equal to end.
		achievement = _score >= _end;

		progressTransform.localPosition = Vector3.zero; 
		SetupCupSprites (_start, _end); 
	}

	void SetupCupSprites(int _start, int _end)
	{
		int currentCupIndex = ArcadeCupSequence.GetCupForHighscore (_start); 
		int nextCupIndex = ArcadeCupSequence.GetCupForHighscore (_end); 
		indexOfNextCup = nextCupIndex; 
		currentCup.sprite = cupSprites [currentCupIndex]; 
		nextCup.sprite = cupSprites [nextCupIndex]; 
	}

	public void OnFadedIn()
	{
		StartCoroutine (
			CoroutineFillingProgressBar (targetx, achievement)
		);
	}

	int GetCurrentCupScore(int _score)
	{
		int cupIndex = ArcadeCupSequence.GetCupForHighscore (_score); 
		return ArcadeCupSequence.cups [cupIndex]; 
	}

	/// <summary>
	/// Returns -1 when the score already maps to the last cup.
	/// </summary>
	int GetNextCupScore(int _score)
	{
		int cupIndex = ArcadeCupSequence.GetCupForHighscore (_score); 
		if (cupIndex < ArcadeCupSequence.cups.Length -1)
		{
			return ArcadeCupSequence.cups [cupIndex +1]; 
		}
		return -1; 
	}

	/// <summary>
	/// Maps the score linearly onto the line from 0 to the end point's x. For example, start 10,
	/// end 30 and score 20 give 10/20, which is half the end x.
	/// </summary>
	float GetXonProgressLine(int start, int end, int score)
	{
		int spansRange = end - start;
		int nowSpans = score - start;
		// A score at or past the end, or equal bounds, fills the bar to the end point.
		float percent = spansRange > 0 ? (float)nowSpans / spansRange : 1.0f;
		if (percent > 1.0f) percent = 1.0f;
		return endPointTransform.localPosition.x * percent;
	}

	IEnumerator CoroutineFillingProgressBar(float _x, bool _achievement)
	{
		
		AudioController.instance.PlayFlagProgressTransition();

		progressTransform.localPosition = Vector3.zero;
		float t = 0.0f;

		// t grows by frame time and is clamped at 1, so the bar reaches its target in about one
		// second at any frame rate.
		while (t < 1.0f)
		{
			t += Time.deltaTime;
			if (t > 1.0f) t = 1.0f;
			progressTransform.localPosition = Vector3.right * (_x * t);
			yield return null;
		}

		// An achievement adds particles, the animator's achievement trigger and the reward sound
		// before the delayed callback.
		if (_achievement)
		{
			SpawnParticles(); 
			AnimateNextCup(); 
			AudioController.instance.PlayCupRewarding();
			StartCoroutine (CoroutineCallbackHandles (true));
		}
		else
		{
			StartCoroutine (CoroutineCallbackHandles (false)); 
		}

		yield return null;
	}

	void SpawnParticles()
	{
		particles.Emit(15); 
	}

	void AnimateNextCup()
	{
		animatorComponent.SetTrigger("achievement"); 
	}

	IEnumerator CoroutineCallbackHandles(bool _withAchievement)
	{
		yield return new WaitForSeconds(0.5f); 
		if (_withAchievement)
		{
			CallHandleOnAchievement(); 
		}
		else
		{
			CallHandleOnComplete(); 
		}
		yield return null; 
	}

	void CallHandleOnAchievement()
	{
		if (onProgressCompleteWithAchievement != null)
		{
			onProgressCompleteWithAchievement();
		}
	}

	void CallHandleOnComplete()
	{
		if (onProgressComplete != null)
		{
			onProgressComplete(); 
		}
	}
}
