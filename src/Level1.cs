/*
 * Runs the win and loss checks for this level. Awake gives the dummy's splineMove its path, and
 * Start puts the player at start_position. Every FixedUpdate tests whether enemy[0] and enemy[1]
 * are both dead, or whether the player is dead. Each outcome sets its own bool, so its coroutine
 * starts only once, and then reports to GameController after 2 s for a win or 3 s for a loss.
 */
using UnityEngine;
using System.Collections;
using CoverShooter;

public class Level1 : MonoBehaviour {

	public GameObject _player,dUMMY_player;
	public Transform start_position;
	public SWS.PathManager path;
	public CharacterMotor[] enemy;
	bool level_complete=false,level_failed=false;
	// Use this for initialization
	void Awake () {
		dUMMY_player.GetComponent<SWS.splineMove>().pathContainer=path;
		
	}
	void Start () {
		_player.transform.position = start_position.position;
		_player.transform.rotation = start_position.rotation;
	}
	
	// Update is called once per frame
	void FixedUpdate () {
		Check_level_complete();
		Check_Level_failed ();
	}
	void Check_level_complete(){
		
		if(!enemy[0].IsAlive&&!enemy[1].IsAlive&&!level_complete){
			level_complete=true;
			print("Level1 Complete");
			StartCoroutine(waitforComplete());
		}
		
	}
	void Check_Level_failed(){
		if(!_player.GetComponent<CharacterMotor>().IsAlive&&!level_failed)
		{
			level_failed=true;
			StartCoroutine(waitforfailed());
		}
	}
	IEnumerator waitforfailed()
	{
		yield return new WaitForSeconds(3.0f);
		// Finds the controller by the object name "GameController". WaitForSeconds uses scaled
		// time, so a pause at timeScale 0.01 stretches this delay.
		GameObject.Find("GameController").GetComponent<GameController>().OnLevelFailed();
	}
	IEnumerator waitforComplete(){
		yield return new WaitForSeconds(2.0f);
		GameObject.Find("GameController").GetComponent<GameController>().OnLevelPassed();
	}

}
