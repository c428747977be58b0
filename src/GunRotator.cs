using UnityEngine;
using CnControls;

public class GunRotator : MonoBehaviour {

	public float horizontalSpeed = 30.0f;
	public float VerticalSpeed = 30.0f;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		transform.Rotate(CnInputManager.GetAxis ("Vertical") *Time.deltaTime*VerticalSpeed,CnInputManager.GetAxis ("Horizontal") *Time.deltaTime*horizontalSpeed,0);
	
	}
}
