/*
 * Generic base that gives a component type T one shared instance, found or created lazily the
 * first time mInstance is read.
 */
using UnityEngine;
 
public class Singleton<T> : MonoBehaviour where T : Singleton<T> {
	private static T _mInstance;
 
	/// <summary>
	/// With exactly one T in the scene it is renamed after the type and cached; with several, an
	/// error is logged and all are destroyed. With several or none, a new one is created and kept
	/// across scene loads.
	/// </summary>
	protected static Singleton<T> mInstance
	{
		get{
			if(!_mInstance)
			{
				T[] objects = GameObject.FindObjectsOfType(typeof(T)) as T[];
 
				if(objects.Length > 0)
				{
					if(objects.Length == 1)
					{
						_mInstance = objects[0];
						_mInstance.gameObject.name = typeof(T).Name;
						return _mInstance;
					}
					else
					{
						Debug.LogError("You have more than one " + typeof(T).Name + " in the scene. You only need 1, it's a singleton!");
 
						foreach(T obj in objects)
							Destroy(obj.gameObject);
					}
				}
 
				var instanceContainer = new GameObject(typeof(T).Name, typeof(T));
				_mInstance = instanceContainer.GetComponent<T>();
 
				DontDestroyOnLoad(instanceContainer);
			}
			return _mInstance;
		}
		set
		{
			_mInstance = value as T;
		}
	}
}
