/*
 * Each GUI pass puts LineTexture on the GUI box background and this object's material.
 */
using System;
using UnityEngine;

[Serializable]
public class CoinLine : MonoBehaviour
{
    public Texture2D LineTexture;

    public virtual void OnGUI()
    {
        GUI.skin.box.normal.background = LineTexture;
        gameObject.renderer.material.mainTexture = LineTexture;
    }

    public virtual void Update()
    {
    }
}
