/*
 * Serializable per-fighter data: display name, star rating, unlock price, lock flag and region.
 */
using UnityEngine;

[System.Serializable]
public class PlayerInfo {

	public string name = "";
	public int stars = 0;
	public float price = 0;
	public bool locked;
	public string region = "";

}
