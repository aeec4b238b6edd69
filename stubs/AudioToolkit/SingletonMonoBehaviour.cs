// Stands in for the audio toolkit's SingletonMonoBehaviour: Instance is the first live component
// of type T, found among the objects or else created on a new object.
using UnityEngine;

public abstract class SingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T _instance;

	public static T Instance
	{
		get
		{
			// FrameLoop.Reset forgets objects without destroying them: the one kept must still be listed.
			foreach (GameObject gameObject in FrameLoop.AllObjects)
			{
				if (_instance != null && ReferenceEquals(gameObject, _instance.gameObject))
				{
					return _instance;
				}
			}
			foreach (GameObject gameObject in FrameLoop.AllObjects)
			{
				T[] found = gameObject.GetComponents<T>();
				if (found.Length > 0)
				{
					_instance = found[0];
					return _instance;
				}
			}
			_instance = new GameObject(typeof(T).Name).AddComponent<T>();
			return _instance;
		}
	}
}
