/*
 * On each enable, snaps trans to the local position and rotation of pos.
 */
using UnityEngine;

public class PlayerBasePosition : MonoBehaviour {

	public Vector3 basePOs;
	public Transform trans,pos;

	void OnEnable(){
		trans.localPosition = pos.localPosition;
		trans.localRotation = pos.localRotation;
	}

}
