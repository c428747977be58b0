/*
 * Sets this object's spline speed to zero, once, when the watched jeepplayer's CharacterMotor
 * dies.
 */
using UnityEngine;
using CoverShooter;

public class StopJeeplevel5 : MonoBehaviour
{
    public CharacterMotor jeepplayer;
    bool isdead;
    void FixedUpdate()
    {
        if (jeepplayer.IsAlive == false && isdead == false)
        {
            print("dead");
            isdead = true;
            gameObject.GetComponent<SWS.splineMove>().ChangeSpeed(0);
        }
    }
}
