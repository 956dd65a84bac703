/*
 * Colours one material slot of the renderer from a palette. Start picks the entry stored under the
 * Color preference, and SetColor applies any palette index directly.
 */
using System;
using UnityEngine;

[Serializable]
public class CarTextureScript : MonoBehaviour
{
    public int textureIndex;

    public int colorID;

    public Color[] color = new Color[7];

    public virtual void Start()
    {
        renderer.materials[textureIndex].color = color[GetPreference("Color")];
    }

    public virtual void SetColor(int index)
    {
        renderer.materials[textureIndex].color = color[index];
    }

    public virtual int GetPreference(string Key)
    {
        // A missing key is saved as 1 first, so palette entry 1 is the default colour.
        if (!PlayerPrefs.HasKey(Key))
        {
            SetPreference(Key, 1);
        }
        return PlayerPrefs.GetInt(Key);
    }

    public virtual void SetPreference(string Key, int v)
    {
        PlayerPrefs.SetInt(Key, v);
    }
}
