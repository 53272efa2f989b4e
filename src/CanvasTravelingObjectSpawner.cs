using System.Collections;
using UnityEngine;

/// <summary>
/// Spawns copies of a prefab around startPoint; each flies to endPoint, is destroyed there and calls
/// onFinished.
/// </summary>
public class CanvasTravelingObjectSpawner : MonoBehaviour
{
	public GameObject prefab;
	public Transform startPoint;
	public Transform endPoint;
	public float flightTime;
	public Callback onFinished;

	/// <summary>
	/// The copies are spread evenly on a circle of that radius around startPoint.
	/// </summary>
	public void SpawnObjectsCircular(int _amount, float _radius)
	{
		for (int i = 0; i < _amount; i++)
		{
			double _angle = 2.0 * System.Math.PI * i / _amount;
			Vector3 _offset = new Vector3((float)System.Math.Cos(_angle), (float)System.Math.Sin(_angle), 0f) * _radius;

			GameObject _object = Instantiate(prefab, transform);
			_object.transform.position = startPoint.position + _offset;

			StartCoroutine(Coroutine_Fly(_object.transform));
		}
	}

	IEnumerator Coroutine_Fly(Transform _object)
	{
		Vector3 _start = _object.position;
		float _t = 0f;

		while (_t < 1f)
		{
			yield return null;

			_t += Time.deltaTime / flightTime;
			if (_t > 1f)
			{
				_t = 1f;
			}
			_object.position = _start + (endPoint.position - _start) * _t;
		}

		Destroy(_object.gameObject);

		if (onFinished != null)
		{
			onFinished();
		}
	}
}
