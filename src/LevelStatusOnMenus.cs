/*
 * Holds one level button's number, base and lock images, and grows the button from zero to full
 * size over two seconds whenever it is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelStatusOnMenus : MonoBehaviour {
    [Header("Level Info")]
    public int levelNo;

    [Header("Sprites")]
    public Image baseImg;
    public Image lockIMG;

   
    public bool locked=true;

    private void OnEnable()
    {
        transform.localScale = new Vector3(0, 0, 1);
        iTween.ScaleTo(gameObject, iTween.Hash("x", 1.0f, "y", 1.0f, "delay", 0.0f, "time", 2.0f));

    }
    public void OnClickLevel()
    {
        if(!locked)
        {

        }
    }
}
