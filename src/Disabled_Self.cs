/*
 * When a collider tagged Player enters the trigger, this activates the guns at the saved primary
 * and secondary indices (defaults 0 and 2). It then enables the cowboy renderer and deactivates
 * both the entering object and this one.
 */
using UnityEngine;

public class Disabled_Self : MonoBehaviour
{
    public SkinnedMeshRenderer cowboy;
    // Use this for initialization
    void Start()
    {

    }
    public GameObject[] Guns;

    public void OnTriggerEnter(Collider obj)
    {
        if (obj.tag == "Player")
        {
			print (obj.tag);
            this.Guns[PlayerPrefs.GetInt("pweapon",0)].SetActive(true);
			this.Guns[PlayerPrefs.GetInt("sweapon",2)].SetActive(true);
            cowboy.enabled = true;
            obj.gameObject.SetActive(false);

            this.gameObject.SetActive(false);
        }
    }
}
