/*
 * Runs a background picker screen. Start picks iPhone or iPad art and a gallery by exact screen
 * width, restores the saved background index and places the arrow buttons, and OnGUI then redraws
 * the layout each frame. The arrow buttons step selectedIndex with wraparound and reset alpha, so
 * Update fades the new picture in. Clicking the framed picture or the start button saves the
 * index, shows the game loader, mutes the background audio and loads GameScene, while the back
 * button loads TrackOptionsScene. Start must run before OnGUI because gallery, bg and the arrow
 * positions are set only there.
 */
using UnityEngine;

[System.Serializable]
public class BackgroundOptionsScript : MonoBehaviour{
	public Texture2D back_iPhone;
	public Texture2D back_iPad;
	public bool isLoading = true;
	
	public Texture2D[] gallery_iPhone;
	public Texture2D[] gallery_iPad;
	/// <summary>
	/// Chosen in Start from gallery_iPhone or gallery_iPad, then indexed by selectedIndex on every
	/// draw.
	/// </summary>
	Texture2D[] gallery;
	
	public int selectedIndex = 0;
	public Texture2D previous_iPad;
	public Texture2D previous_iPhone;
	
	public Texture2D next_iPad;
	public Texture2D next_iPhone;
	
	/// <summary>
	/// Opacity of the selected picture; each arrow press sets it back to 0 and Update raises it
	/// again.
	/// </summary>
	float alpha=0;
	
	public Texture2D selectedTexture;
	
	public Texture2D bg_iPad;
	public Texture2D bg_iPhone;
	
	public Texture2D startRace;
	public Texture2D startRace_iPhone;
	public float sizeFactor = 1;
	
	/// <summary>
	/// Vertical space taken off before centering: 50 for widths 480, 960 and 1136, otherwise 90.
	/// </summary>
	float addHeight=0;
	BaseGUIScriptNGUI baseGUIScript;
	Texture2D bg, Previous;
	public int RightArrowX, LeftArrowX;
	
	public void Start () {
		baseGUIScript = (BaseGUIScriptNGUI) GameObject.Find("UIGameObject").GetComponent("BaseGUIScriptNGUI");
		selectedIndex = 0;
		bg=bg_iPad;
		
		Previous = previous_iPad;
		// Only an exact width of 480 gets the iPhone art. Widths 960 and 1136 take the iPad
		// branch, but with a smaller addHeight and, below, a sizeFactor of 1.25 that shrinks the
		// iPad images.
		if (Screen.width == 480) {
			addHeight = 50;
			gallery = gallery_iPhone;
			bg = bg_iPhone;
			Previous = previous_iPhone;
		} else {
			if (Screen.width == 960 || Screen.width == 1136) addHeight = 50;
			else addHeight = 90;
			gallery = gallery_iPad;
		}
		
		if (Screen.width == 960 || Screen.width == 1136) sizeFactor = 1.25f;
		
		selectedTexture = gallery[0];
		// This replaces the 0 set above; a key that is missing is first stored as 0.
		selectedIndex = GetPreference("SelectedBackground");
		
		// Centers the left arrow in the margin left of the scaled frame. For example, with width
		// 1024, bg 800 wide, sizeFactor 1 and an arrow 64 wide: margin (1024-800)/2 = 112, then
		// (112-64)/2 = 24. The right arrow then sits at 112 + 800 + 24 = 936, which mirrors that
		// gap on the right.
		LeftArrowX = (int)((((float)Screen.width - ((bg.width)/sizeFactor))/2 - Previous.width)/2);
		RightArrowX = (int)(((float)Screen.width - ((bg.width)/sizeFactor))/2 + bg.width/sizeFactor + LeftArrowX);
		StartInvoke();
	}
	
	public void StartInvoke() {
		// Invoke finds the method by its name, so renaming SetLoading breaks this half-second
		// delayed clear of isLoading.
		Invoke("SetLoading",0.5f);
	}
	
	public void SetLoading() {
		isLoading=false;	
	}
	
	public void  Update () {
		// Rises by 0.1 each frame, so a reset picture reaches full opacity in about ten frames.
		if (alpha < 1)alpha+=0.1f;	
	}
	
	public void OnGUI(){
		if(Screen.width == 480)
			DrawIPhoneGUI();
		else
			DrawIPadGUI();
	}	
	
	public void DrawIPhoneGUI() {
		// Back button at the bottom left returns to track selection.
		if(GUI.Button(new Rect(10,Screen.height-back_iPhone.height -7 - addHeight,back_iPhone.width,back_iPhone.height),back_iPhone,""))
			ShowTrackScene();
		if (GUI.Button(new Rect(LeftArrowX,(Screen.height-previous_iPhone.height  - addHeight)/2,previous_iPhone.width,previous_iPhone.height),previous_iPhone,""))
			ShowPreviousImage();
		if (GUI.Button(new Rect(RightArrowX,(Screen.height-next_iPhone.height - addHeight)/2,next_iPhone.width,next_iPhone.height),next_iPhone,""))
			ShowNextImage();
		// The frame is drawn first, then an invisible button over the same rect makes a click
		// anywhere on it start the game.
		GUI.DrawTexture(new Rect((Screen.width-bg.width)/2,(Screen.height-bg.height - addHeight)/2,bg.width,bg.height),bg);
		if (GUI.Button (new Rect((Screen.width-bg.width)/2,(Screen.height-bg.height - addHeight)/2,bg.width,bg.height),"",""))
			SaveInfoAndGotoNextScene();
		// GUI.color is not restored after this, so the start button below is also drawn with the
		// fading alpha.
		selectedTexture = gallery[selectedIndex];
		Color color = GUI.color;
		GUI.color = new Color(color.r,color.g,color.b,alpha);
		GUI.DrawTexture(new Rect((Screen.width-selectedTexture.width )/2,(Screen.height-selectedTexture.height - addHeight)/2,selectedTexture.width,selectedTexture.height),selectedTexture);
		// Placed just under the frame, overlapping it by 5 pixels.
		if (GUI.Button(new Rect((Screen.width-startRace_iPhone.width)/2,(Screen.height-bg.height - addHeight)/2+bg.height -5,startRace_iPhone.width,startRace_iPhone.height),startRace_iPhone,""))
			SaveInfoAndGotoNextScene();
	}
	
	public void DrawIPadGUI() {
		if(GUI.Button(new Rect(20,Screen.height-back_iPad.height -47 - addHeight,back_iPad.width,back_iPad.height),back_iPad,""))
			ShowTrackScene();
		if (GUI.Button(new Rect(LeftArrowX,(Screen.height-previous_iPad.height  - addHeight)/2,previous_iPad.width,previous_iPad.height),previous_iPad,""))
			ShowPreviousImage();
		if (GUI.Button(new Rect(RightArrowX,(Screen.height-next_iPad.height - addHeight)/2,next_iPad.width,next_iPad.height),next_iPad,""))
			ShowNextImage();
		// Scaled by sizeFactor and inset 25 pixels on each side. For example, a bg 1000 wide at
		// 1.25 becomes 800 and is drawn 750 wide.
		GUI.DrawTexture(new Rect((((float)Screen.width-(bg.width/sizeFactor))/2) + 25,(Screen.height-bg.height/sizeFactor - addHeight)/2+25,bg.width/sizeFactor-50,bg.height/sizeFactor-50),bg);
		if (GUI.Button (new Rect((((float)Screen.width-(bg.width/sizeFactor))/2) + 25,(Screen.height-bg.height/sizeFactor - addHeight)/2+25,bg.width/sizeFactor-50,bg.height/sizeFactor-50),"",""))
			SaveInfoAndGotoNextScene();
		selectedTexture = gallery[selectedIndex];
		Color color = GUI.color;
		GUI.color = new Color(color.r,color.g,color.b,alpha);
		GUI.DrawTexture(new Rect((((float)Screen.width-selectedTexture.width/sizeFactor)/2) + 25,(Screen.height-selectedTexture.height/sizeFactor - addHeight)/2+25,selectedTexture.width/sizeFactor-50,selectedTexture.height/sizeFactor-50),selectedTexture);
		// Uses the back button's vertical position and is centered horizontally.
		if (GUI.Button(new Rect((Screen.width-startRace.width)/2,Screen.height-back_iPad.height -47 - addHeight,startRace.width,startRace.height),startRace,""))		
			SaveInfoAndGotoNextScene();
		
	}
	
	/// <summary>
	/// Saves the index and sets ShowHelpScreen to 1 before the loader appears, then mutes the music
	/// and loads GameScene. BottomSurfaceScript reads the same SelectedBackground key.
	/// </summary>
	public void SaveInfoAndGotoNextScene() {
		baseGUIScript.PlayButtonClickClip();
		SetPreference("SelectedBackground",selectedIndex);
		SetPreference("ShowHelpScreen",1);
		ShowGameLoading();
		BackgroundAudioScript script = (BackgroundAudioScript) GameObject.Find("AudioListener").GetComponent("BackgroundAudioScript");
		script.SetVolume(0);
		Application.LoadLevel("GameScene");
	}
	
	public void ShowPreviousImage() {
		baseGUIScript.PlayButtonClickClip();
		alpha =0;
		// Wraps from the first picture to the last; with 5 pictures, index 0 becomes 4.
		selectedIndex--;
		if (selectedIndex < 0)
			selectedIndex = gallery.Length-1;
	}
	
	public void ShowNextImage() {
		baseGUIScript.PlayButtonClickClip();
		alpha =0;
		// Wraps from the last picture to the first; with 5 pictures, index 4 becomes 0.
		selectedIndex++;
		if (selectedIndex > gallery.Length-1)
		selectedIndex = 0;
	}
	
	public void ShowTrackScene() {
		ShowLoader();
		Application.LoadLevel("TrackOptionsScene");
	}
	
	public void ShowLoader(){
		baseGUIScript.PlayButtonClickClip();
		// Expects a LoadingScript on the main camera, looked up by component name.
		LoadingScript loader = (LoadingScript) Camera.main.GetComponent("LoadingScript");
		loader.ShowLoader();	
	}
	
	/// <summary>
	/// Same as ShowLoader, but asks the loader for its help variant.
	/// </summary>
	public void ShowHelpLoader(){
		baseGUIScript.PlayButtonClickClip();
		LoadingScript loader = (LoadingScript) Camera.main.GetComponent("LoadingScript");
		loader.ShowHelpLoader();	
	}
	
	/// <summary>
	/// Plays no click of its own; SaveInfoAndGotoNextScene has already played one.
	/// </summary>
	public void ShowGameLoading() {		
		LoadingScript loader = (LoadingScript) Camera.main.GetComponent("LoadingScript");
		loader.ShowGameLoading();
	}
	
	
	/// <summary>
	/// Missing keys are written as 0 first, so the first visit selects the first background.
	/// </summary>
	public int GetPreference(string key){
		if (!PlayerPrefs.HasKey(key))
			SetPreference(key,0);
	
		return PlayerPrefs.GetInt(key);
	}
	
	public void SetPreference(string key, int v){
		PlayerPrefs.SetInt(key,v);
	}
}
