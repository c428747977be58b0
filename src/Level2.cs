/*
 * Sets the dummy's spline path in Awake and moves the player to start_position in Start. Each
 * FixedUpdate then watches two enemies and the player. Once both enemy[0] and enemy[1] are dead,
 * or the player dies, the matching bool is set so the check fires only once. After 2 s for a win
 * or 3 s for a loss, the GameController object is found by name and told the result.
 */
using UnityEngine;
using System.Collections;
using CoverShooter;

public class Level2 : MonoBehaviour {

	public GameObject _player, dUMMY_player;
	public Transform start_position;
	public SWS.PathManager path;
	public CharacterMotor[] enemy;
	bool level_complete = false, level_failed = false;
	// Use this for initialization
	void Awake()
	{
		dUMMY_player.GetComponent<SWS.splineMove>().pathContainer = path;

	}
	void Start()
	{
		_player.transform.position = start_position.position;
		_player.transform.rotation = start_position.rotation;
	}

	// Update is called once per frame
	void FixedUpdate()
	{
		Check_level_complete();
		Check_Level_failed();
	}
	void Check_level_complete()
	{

		if (!enemy[0].IsAlive && !enemy[1].IsAlive && !level_complete)
		{
			level_complete = true;
			StartCoroutine(waitforComplete());
		}

	}
	void Check_Level_failed()
	{
		if (!_player.GetComponent<CharacterMotor>().IsAlive && !level_failed)
		{
			level_failed = true;
			StartCoroutine(waitforfailed());
		}
	}

	IEnumerator waitforfailed()
	{
		yield return new WaitForSeconds(3.0f);
		GameObject.Find("GameController").GetComponent<GameController>().OnLevelFailed();
	}
	IEnumerator waitforComplete()
	{
		yield return new WaitForSeconds(2.0f);
		GameObject.Find("GameController").GetComponent<GameController>().OnLevelPassed();
	}

}
