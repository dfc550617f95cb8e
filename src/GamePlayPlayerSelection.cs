/*
 * Loads one of four gameplay scenes at random each time onTempPauseClick runs, taking the scene
 * names from the UIManager singleton.
 */
using UnityEngine;

public class GamePlayPlayerSelection : MonoBehaviour {

    public static int choice = 4;
	// Use this for initialization
	void Start () {
	
	}

    public void onTempPauseClick()
    {
        System.Random rndom = new System.Random();
        // Next(1, 5) excludes its upper bound, so value is 1 to 4, which selects gym, dustystreet,
        // backStage or outside.
        int value = rndom.Next(1, 5);

        if (value < 5)
        {
            switch (value)
            {
                case 1:
					Application.LoadLevel(GenericSingletonClass<UIManager>.Instance.gym);

                    break;
                case 2:
					Application.LoadLevel(GenericSingletonClass<UIManager>.Instance.dustystreet);

                    break;
                case 3:
					Application.LoadLevel(GenericSingletonClass<UIManager>.Instance.backStage);
                   
                    break;
                case 4:
					Application.LoadLevel(GenericSingletonClass<UIManager>.Instance.outside);

                    break;
            }
            value++;
        }
        else
        {
            value = 1;
			Application.LoadLevel(GenericSingletonClass<UIManager>.Instance.backStage);

        }
    }
}
