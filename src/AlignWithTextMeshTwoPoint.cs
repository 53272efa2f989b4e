using UnityEngine;

/// <summary>
/// Places two objects on either side of a centred label.
/// </summary>
public class AlignWithTextMeshTwoPoint : MonoBehaviour
{
	public TextMesh textMesh;
	public Transform leftObject;
	public Transform rightObject;
	public float offset;

	public void Align()
	{
		float _distance = textMesh.text.Length * textMesh.characterSize / 2f + offset;

		Vector3 _left = leftObject.localPosition;
		_left.x = -_distance;
		leftObject.localPosition = _left;

		Vector3 _right = rightObject.localPosition;
		_right.x = _distance;
		rightObject.localPosition = _right;
	}
}
