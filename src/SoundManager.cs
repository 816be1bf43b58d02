/*
 * Plays match sound effects: crowd goal cheer and boo, referee clips, and shot and pass sounds on
 * the kicking player's own AudioSource. The crowd source's volume is set before each crowd clip,
 * so a goal plays at full volume and a fault's boo at one fifth.
 */
using UnityEngine;

[System.Serializable]
public class SoundManager:MonoBehaviour{
	public GameObject crowdSpecialSoundObjL;
	public GameObject refreeSoundObj;
	
	public AudioClip	crowdBooClip;
	public AudioClip	crowdGoalClip;
	public AudioClip	ballShootClip;
	public AudioClip	ballPassClip;
	public AudioClip	faultClip;
	public AudioClip	startStopClip;
	
	public void Start () {
	
	}
	
	
	public void Update () {
	
	}
	
	public void PlayGoalClip(){
		crowdSpecialSoundObjL.audio.volume = 1.0f;
	 	crowdSpecialSoundObjL.audio.PlayOneShot(crowdGoalClip);
	}
	
	public void PlayShootClip(GameObject p){
		// A player object without an AudioSource plays nothing.
		if(p.audio)
			p.audio.PlayOneShot(ballShootClip);
	}
	public void PlayPassClip(GameObject p){
		if(p.audio)
			p.audio.PlayOneShot(ballPassClip);
	}
	
	public void PlayFaultSound(){
		crowdSpecialSoundObjL.audio.volume = 0.2f;
		refreeSoundObj.audio.PlayOneShot(faultClip);
		crowdSpecialSoundObjL.audio.PlayOneShot(crowdBooClip);
	}
	
	public void	PlayRefreeStart(){
		refreeSoundObj.audio.PlayOneShot(startStopClip);
	}
}
