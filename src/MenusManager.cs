using UnityEngine;


public class MenusManager : MonoBehaviour {

    // Use this for initialization
    void Start () {
        

	}
	
	// Update is called once per frame
	void Update () {
	
	}

  

	/// <summary>
	/// Loads the gameplay scene by name, so the scene must be in the build list under exactly that
	/// name.
	/// </summary>
	public void OnClick_GamePlay()
	{
		Application.LoadLevel ("GamePlay");
	}
}
