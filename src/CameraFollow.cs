/*
 * Moves this object forward along z on every unpaused frame, and ramps its speed together with the
 * player's animSpeed until the speed passes 0.8.
 */
using UnityEngine;

[System.Serializable]
public class CameraFollow : MonoBehaviour {
public float speed1;
public float FrameStep;
public float CurrentSpeed;
public Player playerPref;
public bool coef = true;
	// Use this for initialization
	public void Start () {
		Application.targetFrameRate = 60;
	}
	
	// Update is called once per frame
	public void Update () {
		if( Time.timeScale != 0){
		// The step is 6 units per second scaled by frame time, plus a fixed per-frame speed1. For
		// example, at 60 fps with speed1 at 0.1 the step is 0.1 + 0.1 = 0.2.
		FrameStep = Time.deltaTime * 6  + speed1;
		transform.position = new Vector3(transform.position.x,transform.position.y,transform.position.z + FrameStep);
		CurrentSpeed = speed1;
		// Once speed1 exceeds 0.8, coef latches false and the ramp stays off from then on.
		if( CurrentSpeed > 0.8f) coef = false;
		if( CurrentSpeed < 0.8f && coef == true){
			 speed1 += (Time.deltaTime * 0.0206f);
             playerPref.animSpeed = playerPref.animSpeed + Time.deltaTime * 0.01f;
         }
         }
         
	}
}
