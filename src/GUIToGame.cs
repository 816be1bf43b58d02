/*
 * Waits one second after the scene starts, then loads the "Field" scene.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class GUIToGame:MonoBehaviour{
	
	public GUIToGame() {
	}
	
	public IEnumerator Start () {
		yield return new WaitForSeconds(1.0f);
		Application.LoadLevel("Field");
	}
	
	
	public void Update () {
	}
}
