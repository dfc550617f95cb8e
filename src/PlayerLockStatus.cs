/*
 * Shows img[i] as a lock marker exactly when entry i in UIManager's playerInfoList is locked. It
 * refreshes on enable and whenever UpdateStatus is called, skipping null images.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerLockStatus : MonoBehaviour {

	public Image[] img;

	void OnEnable () {
		UpdateStatus ();
	}

	public void UpdateStatus(){

		for(int i=0 ; i<GenericSingletonClass <UIManager>.Instance.playerInfoList.Count ; i++)
		{
			if(img[i] != null && GenericSingletonClass <UIManager>.Instance.playerInfoList[i].locked)
			{
				img[i].enabled = true;
			}
			else if(img[i] != null)
			{
				img[i].enabled = false;
			}
		}
	}
}
