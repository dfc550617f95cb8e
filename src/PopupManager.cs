/*
 * A button handler that destroys the GameObject referenced by go.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PopupManager : MonoBehaviour
{
	public Text txt;
	public GameObject go;

	void Start()
	{
	}

	void Update()
	{
	}

	public void onClickDestroy()
	{
		Destroy(go.gameObject);
	}
}
