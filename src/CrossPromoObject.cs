/*
 * Serializable data for one promo entry: its ids, name, icon URL, store link, and the icon as both
 * a texture and a sprite.
 */
using System;
using UnityEngine;

[Serializable]
public class CrossPromoObject
{
    public string id;
    public string name;
    public string iconurl;
    public string url;
    public Texture iconTexture;
    public Sprite iconSprite;
}
