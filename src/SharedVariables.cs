/*
 * Persistent carrier of match data between scenes: teams, scores, formation, current user, return
 * flags and kit textures. Awake keeps a single instance alive across scene loads and registers it
 * with the GameManager object in the scene.
 */
using UnityEngine;

[System.Serializable]
public class SharedVariables:MonoBehaviour{
	public Team teamA;
	public Team teamB;
	
	public int teamA_Score;
	public int teamB_Score;
	
	internal PlayFormation formation;
	
	public User cur_user;
	
	public bool returnedFrmPlaying;
	public bool returnFrmChampionship;
	public bool returnFrmWorldCup;
	
	public bool home = true;
	
	public bool easyControll;
	
	public bool semifinalMode;
	
	public Texture tmPlayerTexture;
	public Texture tmGkTexture;
	public Texture oppPlayerTexture;
	public Texture oppGkTexture;
	
	public void Awake() {
		DontDestroyOnLoad(this.transform.gameObject);
		
		// The search runs before this object renames itself, so a new instance finds only an
		// earlier survivor, hands that one to GameManager and destroys itself. Every scene where
		// this wakes needs a GameObject named "GameManager".
		if(GameObject.Find("FHGMessanger")){
			GameObject.Find("GameManager").GetComponent<GameManager>().messanger = GameObject.Find("FHGMessanger").GetComponent<SharedVariables>();
			
			Destroy(this.gameObject);
		}else{
			this.gameObject.name = "FHGMessanger";
			GameObject.Find("GameManager").GetComponent<GameManager>().messanger = this;
		}
	}
	
	public string GetTeamName() {
		string s;
		// Both teams must be set before this is called.
		s = teamA.GetName()+" vs. "+teamB.GetName();
		return s;
	}
	public string GetScores() {
		string s;
		// Scores 2 and 1 give "2-1".
		s = teamA_Score.ToString()+"-"+teamB_Score.ToString();
		return s;
	}
	
	/// <summary>
	/// Copies only the teams and formation; scores, user, flags and textures keep their current
	/// values.
	/// </summary>
	public bool UpdateInfo(SharedVariables source) {
		teamA = source.teamA;
		teamB = source.teamB;
		formation = source.formation;
		
		return true;
	}
	public void WriteInfo(SharedVariables to) {
		to.teamA = teamA;
		to.teamB = teamB;
		to.formation = formation;
	}
}
