/*
 * A component whose Start and Update are both empty.
 */
using UnityEngine;

[System.Serializable]
public class country_flag_changer:MonoBehaviour{
	private SharedVariables sv;
	
	public country_flag_changer() {
	}
	
	public void Start () {
	
	}
	
	
	public void Update () {
	
	}
}
