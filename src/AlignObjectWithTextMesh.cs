using UnityEngine;

/// <summary>
/// Places an object just after a label's text.
/// </summary>
public class AlignObjectWithTextMesh : MonoBehaviour
{
	public TextMesh textMesh;
	public Transform alignedObject;
	public float offset;

	public void Align()
	{
		Vector3 _position = alignedObject.localPosition;
		_position.x = textMesh.transform.localPosition.x + textMesh.text.Length * textMesh.characterSize + offset;
		alignedObject.localPosition = _position;
	}
}
