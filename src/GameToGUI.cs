/*
 * Waits one second after the scene starts, then loads the "GameGUI" scene.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class GameToGUI:MonoBehaviour{
	
	public GameToGUI() {
	}
	
	public IEnumerator Start () {
		
		yield return new WaitForSeconds(1.0f);
		Application.LoadLevel("GameGUI");
		
	}
	
	
	public void Update () {
	}
}
