/*
 * Spins the object about its y axis at 60 degrees per second, scaled by frame time so the speed
 * does not depend on frame rate.
 */
using UnityEngine;

[System.Serializable]
public class ModelRotation:MonoBehaviour{
	
	public ModelRotation() {
	}
	
	public void Start () {
	
	}
	
	
	public void Update () {
		float eulurAngle = transform.rotation.eulerAngles.y+60*Time.deltaTime;
		
		Quaternion backupRot = transform.rotation;
		
		Vector3 backupEul = backupRot.eulerAngles;
		backupEul.y = eulurAngle;
		backupRot.eulerAngles = backupEul;
		
		transform.rotation = backupRot;
	}
}
