/*
 * _Disable hands control back to play: the player can take damage again, the UI controls appear,
 * this object is deactivated, and each AIFire in LevelEnemies is enabled.
 */
using UnityEngine;
using CoverShooter;

public class DisableCamera : MonoBehaviour {

    public AIFire[] LevelEnemies;
    public CharacterHealth player;
    public GameObject UI_Controls;

	public void _Disable()
    {
        player.IsTakingDamage = true;
        UI_Controls.SetActive(true);
        this.gameObject.SetActive(false);
        enableFire();
    }
    void enableFire()
    {
        for(int i =0; i<LevelEnemies.Length; i++)
        {
            LevelEnemies[i].enabled = true;
		}
		
    }
    

}
