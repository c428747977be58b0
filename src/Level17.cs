/*
 * Checks win and loss for this level on every FixedUpdate, after Awake has set the dummy's spline
 * path and Start has placed the player at start_position. The win needs all six of enemy[0] to
 * enemy[5] dead, so the array needs at least six entries. A bool latch for each outcome starts its
 * coroutine once, and the coroutine calls GameController's OnLevelPassed after 2 s or
 * OnLevelFailed after 3 s.
 */
using UnityEngine;
using System.Collections;
using CoverShooter;

public class Level17 : MonoBehaviour {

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
		if (!enemy[0].IsAlive && !enemy[1].IsAlive && !enemy[2].IsAlive && !enemy[3].IsAlive && !level_complete&&
			!enemy[4].IsAlive && !enemy[5].IsAlive)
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
