using UnityEngine;

/// <summary>
/// Lazy scene-wide singleton: returns the first live T in the scene, or creates one on a new
/// persistent object.
/// </summary>
public class MonoSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T s_Instance;
	private static bool s_IsDestroyed = false;
	
	public static T Instance
	{
		get
		{
			// Once the live instance is destroyed, as at quit, the flag is never cleared, so no
			// new object is made while the app shuts down.
			if(s_IsDestroyed)
			{
				return null;
			}
			
			if(s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof(T)) as T;
				if (s_Instance == null)
				{
					GameObject go = new GameObject(typeof(T).Name);
					DontDestroyOnLoad(go);
					s_Instance = go.AddComponent(typeof(T)) as T;
				}
			}
			
			return s_Instance;
		}
	}
	
	protected virtual void OnDestroy()
	{
		// A removed copy leaves the live instance as it is.
		if (s_Instance == this)
		{
			Destroy(s_Instance);
			s_Instance = null;
			s_IsDestroyed = true;
		}
	}
}
