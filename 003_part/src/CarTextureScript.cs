using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class CarTextureScript : MonoBehaviour
{
    public int textureIndex;

    public int colorID;

    public Color[] color = new Color[7];

    public virtual void Start()
    {
        ((Renderer)((Component)this).renderer).materials[textureIndex].color = color[
            GetPreference("Color")];
    }

    public virtual void SetColor(int index)
    {
        ((Renderer)((Component)this).renderer).materials[textureIndex].color = color[index];
    }

    public virtual int GetPreference(string Key)
    {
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
