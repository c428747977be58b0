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

		// rotation.x, y and z are quaternion components, not angles; Rotate applies the result as
		// an Euler delta for this frame.
		transform.Rotate(transform.rotation.x+CnInputManager.GetAxis ("Vertical") *Time.deltaTime*VerticalSpeed,transform.rotation.y+CnInputManager.GetAxis ("Horizontal") *Time.deltaTime*horizontalSpeed,transform.rotation.z);
	
	}
}
