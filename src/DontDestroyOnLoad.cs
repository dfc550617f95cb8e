using UnityEngine;

/// <summary>
/// Keeps this object alive across scene loads so it is not destroyed when a level or menu loads.
/// </summary>
public class DontDestroyOnLoad : MonoBehaviour
{
	void Awake()
	{        
		DontDestroyOnLoad(gameObject);
	}
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
    }
}
