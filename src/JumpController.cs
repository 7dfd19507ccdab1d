/*
 * Applies gravity by hand to the Rigidbody while it is airborne, starts a jump on the Up arrow and
 * pushes down on the Down arrow. Touching a ground-tagged collider clears the airborne state. vel
 * is the velocity this script owns, and it is written to the Rigidbody only while inAir is true.
 */
using UnityEngine;

[System.Serializable]
public class JumpController : MonoBehaviour {
	public bool inAir = false;
	public Vector3 vel;
	public Spawner playerPref;
	public Player player;
	
	// Use this for initialization
	public void Start () {
		vel = GetComponent<Rigidbody>().velocity;
	}
	
	// Update is called once per frame
	public void Update () {
		if(inAir ) {
			// Gravity is 13.8 units per second squared, so a 7-unit upward jump peaks after about
			// 7 / 13.8 ≈ 0.5 s.
			vel.y -=13.8f*Time.deltaTime;
			GetComponent<Rigidbody>().velocity = vel;
		}
		if (Input.GetKeyDown (KeyCode.UpArrow)) Jump();
		if (Input.GetKeyDown (KeyCode.DownArrow) && playerPref.start_button_pressed) swipe_down();
	}
	
	public void OnCollisionEnter( Collision coll ) {
	    	if( coll.gameObject.tag == "Grass"  || coll.gameObject.tag == "hill_top" || coll.gameObject.tag == "stone" ) {
			inAir = false;
			vel.y = 0;
	    }
	    	if( coll.gameObject.tag == "lava" ) {
			inAir = false;
			// Lava contact sinks the body 0.2 on first touch, and then 0.1 on each physics step
			// while the contact stays.
			transform.position = new Vector3(transform.position.x,transform.position.y - 0.2f,transform.position.z);
	    }
	    
	    
	}
	public void OnCollisionStay( Collision coll ) {
	    	if( coll.gameObject.tag == "lava" ) {
			inAir = false;
			transform.position = new Vector3(transform.position.x,transform.position.y - 0.1f,transform.position.z);
	    }
	}
	
	public void Jump(){
		// A jump needs ground contact, a pressed start button and a living player. The 7-unit
		// upward impulse is added to the current vel.
		if(!inAir && playerPref.start_button_pressed && !player.isDead ){
		inAir = true;
		vel = vel + (7 * Vector3.up); 
		}
	}
	
	public void swipe_down(){
		// Has an effect only in the air, where it adds 6 units of downward velocity.
		if(inAir) vel = vel + (6 * Vector3.down); 
	}
}
