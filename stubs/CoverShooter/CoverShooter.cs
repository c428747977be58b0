// Stand-in for the CoverShooter asset, outside code that cannot be had here: the characters, the
// camera and the enemy fire that the scripts in src/ drive. It keeps what it is handed.
using UnityEngine;

namespace CoverShooter
{
    public class CharacterHealth : MonoBehaviour
    {
        public float Health = 100;
        public bool IsTakingDamage;
    }

    public struct WeaponDescription
    {
        public GameObject Item;
    }

    public class CoverUpdateSettings
    {
        public float IdleNonCover;
    }

    public class CoverSettings
    {
        public CoverUpdateSettings Update = new CoverUpdateSettings();
    }

    public class CharacterMotor : MonoBehaviour
    {
        public WeaponDescription[] Weapons = new WeaponDescription[2];
        public CoverSettings CoverSettings = new CoverSettings();
        /// <summary>The weapon slot last asked for (1 or 2), and whether a grenade is in hand.</summary>
        public int Weapon;
        public bool HoldsGrenade;

        /// <summary>False once the CharacterHealth on the same object is at 0 or below.</summary>
        public bool IsAlive => GetComponent<CharacterHealth>() is not CharacterHealth health || health.Health > 0;
        public void InputWeapon(int index) => Weapon = index;
        public void InputTakeGrenade() => HoldsGrenade = true;
    }

    public class ThirdPersonController : MonoBehaviour
    {
        public int GrenadesThrown;

        public void InputThrowGrenade()
        {
            var motor = GetComponent<CharacterMotor>();
            if (!motor.HoldsGrenade) return;
            motor.HoldsGrenade = false;
            GrenadesThrown++;
        }
    }

    public class ThirdPersonCamera : MonoBehaviour
    {
        public bool IsCrosshairEnabled = true;
    }

    /// <summary>An enemy's fire: it shoots only while enabled.</summary>
    public class AIFire : MonoBehaviour { }
}
