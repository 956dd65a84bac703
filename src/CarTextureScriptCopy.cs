/*
 * Swaps the renderer's main texture rather than a material colour. Start chooses from textures by
 * the Color preference, and SetColor uses a given index.
 */
using System;
using UnityEngine;

[Serializable]
public class CarTextureScriptCopy : MonoBehaviour
{
    public int textureIndex;

    public Texture2D[] textures;

    public virtual void Start()
    {
        Debug.Log("Color Index: " + GetPreference("Color"));
        renderer.material.mainTexture = textures[GetPreference("Color")];
    }

    public virtual void SetColor(int index)
    {
        renderer.material.mainTexture = textures[index];
    }

    public virtual int GetPreference(string Key)
    {
        // A missing key is saved as 1, so textures needs at least two entries when Start runs.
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
