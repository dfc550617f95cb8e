using UnityEngine;

/// <summary>
/// Base of the scene managers that are reached through Instance. Instance is the live instance,
/// looked up in the scene when it is unset or its object was destroyed. The first instance is kept
/// across scene loads; a later duplicate destroys its own object.
/// </summary>
public class GenericSingletonClass<T> : MonoBehaviour where T : Component
{
	private static T instance;

	public static T Instance {
		get {
			if (instance == null) {
				instance = FindObjectOfType<T> ();
			}
			return instance;
		}
	}

	public virtual void Awake ()
	{
		if (instance == null) {
			instance = this as T;
		}
		if (instance == this) {
			DontDestroyOnLoad (gameObject);
		} else {
			Destroy (gameObject);
		}
	}
}
