/*
 * Makes the camera follow the ball along z only, easing toward a point offset from the ball and
 * clamped to a range, while x and y stay fixed. TempFreezCamera suspends following for a while,
 * and HalfTime flips the offset and changes the range for the second half.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class CameraScript:MonoBehaviour{
	internal Transform	target;
	public	Transform	ball;
	private	bool	canFollow;
	private	float		velocity;
	private	float  p;
	private float	offset;
	
	private float	max_cameraMove;
	private float	min_cameraMove;
	
	public CameraScript() {
		canFollow = true;
		offset = 12f;
		max_cameraMove = -7.76f;
		min_cameraMove = -37;
	}
	
	public void Start () {
		
	}
	
	
	public void Update () {
		if(ball && canFollow){
			// Example with offset 12: ball z -20 aims at -32, inside the range -37 to -7.76; ball
			// z 10 aims at -2, which is clamped to -7.76.
			float destination = Mathf.Clamp(Mathf.SmoothDamp(transform.position.z, ball.position.z-offset, ref velocity, 0.1f),min_cameraMove,max_cameraMove);
			
			Vector3 backupPos;
			backupPos.x = transform.position.x;
			backupPos.y = transform.position.y;
			backupPos.z = destination;
			
			transform.position = backupPos;
		}
		
	}
	
	/// <summary>
	/// Must be run through StartCoroutine; following resumes after t seconds.
	/// </summary>
	public IEnumerator	TempFreezCamera(float t){
		canFollow = false;
		yield return new WaitForSeconds(t);
		canFollow = true;
	}
	
	public void	HalfTime(){
		// Flipping the sign aims the camera 12 units ahead of the ball in z instead of behind it,
		// and the range becomes -12 to 12.
		offset *= -1;
		
		max_cameraMove = 12f;
		min_cameraMove = -12f;
	}
}
