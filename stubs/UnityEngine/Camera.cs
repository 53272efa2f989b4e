// Stand-in for Unity's Camera: main is the first active camera; nothing is rendered.
namespace UnityEngine
{
	public class Camera : Component
	{
		public static Camera main
		{
			get
			{
				foreach (GameObject _object in Engine.objects)
				{
					Camera _camera = _object.GetComponent<Camera>();
					if (_camera != null && _object.activeInHierarchy)
					{
						return _camera;
					}
				}
				return null;
			}
		}
	}
}
