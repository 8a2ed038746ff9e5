using UnityEngine;

/// <summary>
/// Instance is the live T in the scene, looked up when first asked or when the one found before
/// was destroyed. If the scene has none, one is created on a new GameObject.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	static T instance;

	public static T Instance
	{
		get
		{
			if (instance == null)
			{
				instance = FindObjectOfType<T> ();
				if (instance == null)
					instance = (T)new GameObject (typeof(T).Name).AddComponent (typeof(T));
			}
			return instance;
		}
	}
}
