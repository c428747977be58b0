/*
 * Ends the level through the scene's GameController. It passes two seconds after enemy[0] to
 * enemy[3] are all dead, and fails three seconds after the player's CharacterMotor dies, both
 * checked every physics step. Awake assigns the path to the dummy player's splineMove, and Start
 * puts the player at the start transform.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using CoverShooter;

public class Level8 : MonoBehaviour
{
    public GameObject _player, dUMMY_player;
     public Transform start_position;
    public SWS.PathManager path;
    public CharacterMotor[] enemy;
    bool level_complete;
    bool level_failed;

    private void Awake()
    {
        dUMMY_player.GetComponent<SWS.splineMove>().pathContainer = path;
    }
    void Start()
    {
        _player.transform.position = start_position.position;
        _player.transform.rotation = start_position.rotation;
    }
    void FixedUpdate()
    {
        Check_level_complete();
        Check_Level_failed();
    }

    private void Check_level_complete()
    {
        // Only the first four entries are read, so the array needs at least four.
        if (enemy[0].IsAlive == false && enemy[1].IsAlive == false && enemy[2].IsAlive == false && enemy[3].IsAlive == false && level_complete==false)
        {
            level_complete = true;
            StartCoroutine(waitforComplete());
        }
    }

    private void Check_Level_failed()
    {
        if (_player.GetComponent<CharacterMotor>().IsAlive == false && level_failed == false)
        {
            level_failed = true;
            StartCoroutine(waitforfailed());
        }
    }

    IEnumerator waitforfailed()
    {
        yield return new WaitForSeconds(3);
        // The controller is looked up by name when the delay ends, so an object named
        // GameController must exist at that moment.
        GameObject.Find("GameController").GetComponent<GameController>().OnLevelFailed();
    }

    IEnumerator waitforComplete()
    {
        yield return new WaitForSeconds(2);
        GameObject.Find("GameController").GetComponent<GameController>().OnLevelPassed();
    }
}
