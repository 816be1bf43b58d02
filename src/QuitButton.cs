/*
 * Draws a quit button sized and placed against a 768-pixel-high reference screen and quits the
 * application when it is pressed.
 */
using UnityEngine;

[System.Serializable]
public class QuitButton:MonoBehaviour{
	public Texture quitText;
	public GUISkin skin;
	
	private	float w;
	private float h;
	private float factor;
	
	public QuitButton() {
	}
	
	public void Start () {
		w = Screen.width;
		h = Screen.height;
		// At 768 pixels tall the factor is 1, giving a 64 by 128 button 100 pixels from the right
		// edge and 50 from the top; screen size is read only here, in Start.
		factor = h/768f;
	}
	
	public void OnGUI () {
		GUI.skin = skin;
		if(GUI.Button(new Rect(w-100*factor,50*factor,64*factor,128*factor),quitText))
			Application.Quit();
	}
}
