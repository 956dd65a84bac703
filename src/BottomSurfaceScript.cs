/*
 * Gives this object's material the entry of textures chosen by the saved SelectedBackground index.
 */
using UnityEngine;

[System.Serializable]
public class BottomSurfaceScript : MonoBehaviour{
	public Texture2D[] textures;
	public void Start () {
		// The saved index must lie within textures; it defaults to 0.
		renderer.material.mainTexture = textures[GetPreference("SelectedBackground")];
	}
	
	public int GetPreference(string key){
		if (!PlayerPrefs.HasKey(key))
			SetPreference(key,0);
	
		return PlayerPrefs.GetInt(key);
	}
	
	public void SetPreference(string key, int v){
		PlayerPrefs.SetInt(key,v);
	}
}
