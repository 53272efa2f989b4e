using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Places two canvas objects on either side of a centred canvas label.
/// </summary>
public class AlignWithTextCanvasTwoPoint : MonoBehaviour
{
	public Text text;
	public RectTransform leftObject;
	public RectTransform rightObject;
	public float offset;

	public void Align()
	{
		float _distance = text.text.Length * text.fontSize / 2f + offset;

		Vector2 _left = leftObject.anchoredPosition;
		_left.x = -_distance;
		leftObject.anchoredPosition = _left;

		Vector2 _right = rightObject.anchoredPosition;
		_right.x = _distance;
		rightObject.anchoredPosition = _right;
	}
}
