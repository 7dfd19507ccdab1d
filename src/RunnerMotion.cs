/*
 * Moves the runner forward along z and speeds it up slowly while it is alive; after death it
 * drifts backward with a decaying speed. Collisions are sorted by tag into two outcomes. Feedback
 * tags call a Player swipe and play the jolt animation. Hazard tags call death and play the jolt
 * and game-over animations along with a sound. Every branch first stores the current z in
 * Player.body_position. Movement starts only after start_button sets start_pressed, and ressurrect
 * zeroes the speed and resets animSpeed to 1.
 */
using UnityEngine;

[System.Serializable]
public class RunnerMotion : MonoBehaviour {
public float speed1;
public float FrameStep;
public float CurrentSpeed;
public Player playerPref;
public bool coef = true;
public bool start_pressed;
public JumpController jump_script;
public bool feedback_cd;
public float dead_speed = 2;
public AnimationController AnimController;
public sounds sound;
public Spawner spawner;

public void OnCollisionEnter( Collision coll ) {
       
        // Every branch sets feedback_cd, and nothing in this class clears it, so only the first
        // feedback collision causes a swipe.
        if(coll.gameObject.tag == "feedback_right" && feedback_cd != true ){
        playerPref.body_position = transform.position.z;
        
        playerPref.swipe_right();
        feedback_cd = true;
        AnimController.PlayJontAnimation();
        sound.hurtDirt();
        }
        if(coll.gameObject.tag == "feedback_left" && feedback_cd != true ){
        playerPref.body_position = transform.position.z;
         
        playerPref.swipe_left();
        feedback_cd = true;
        AnimController.PlayJontAnimation();
        sound.hurtDirt();
        }
        // Hill and animal hits are ignored while jump_script.inAir is true.
        if((coll.gameObject.tag == "danger_hill" ||coll.gameObject.tag == "animal") && !jump_script.inAir && !playerPref.isDead){
        playerPref.body_position = transform.position.z;
        
        playerPref.death();
        feedback_cd = true;
        AnimController.PlayJontAnimation();
        AnimController.peace();
        sound.hurtMob();
        }
        // The death tag kills whether or not the runner is in the air.
        if(coll.gameObject.tag == "death" && playerPref.isDead != true){
        playerPref.body_position = transform.position.z;
        
        playerPref.death();
        feedback_cd = true;
        AnimController.PlayJontAnimation();
        AnimController.peace();
        sound.hurtDirt();
        }
        if(coll.gameObject.tag == "horse"  && !playerPref.isDead){
        playerPref.body_position = transform.position.z;
       
        playerPref.death();
        feedback_cd = true;
        AnimController.PlayJontAnimation();
        AnimController.peace();//gameover animation
        // Horse and creeper hits set dead_speed to 10 instead of the default 2, which makes the
        // backward drift after death longer.
        dead_speed = 10;
        sound.hurtMob();//sound
        }
        if(coll.gameObject.tag == "lava" && !playerPref.isDead){
        playerPref.body_position = transform.position.z;
        
        playerPref.death();
        feedback_cd = true;
        AnimController.PlayJontAnimation();
        AnimController.peace();
        sound.hurtMob();
        }
        if(coll.gameObject.tag == "creeper" && !playerPref.isDead){
        playerPref.body_position = transform.position.z;
        
        playerPref.death();
        feedback_cd = true;
        AnimController.PlayJontAnimation();
        AnimController.peace();
        dead_speed = 10;
        sound.explosion();
        spawner.SpawnExplosion();
        // The creeper object is destroyed after its explosion has been spawned.
        Destroy(coll.gameObject);
        }
	}
	public void OnCollisionStay( Collision coll ) {
	// Repeats the hill test on every physics step of contact, so landing while already touching a
	// hill still kills. This path sets no feedback_cd and plays no sound.
	if(coll.gameObject.tag == "danger_hill" && !jump_script.inAir && !playerPref.isDead) {
	     playerPref.body_position = transform.position.z;
        
        playerPref.death();
        AnimController.PlayJontAnimation();
        AnimController.peace();
	}
	}
	// Use this for initialization
	public void Start () {
		Application.targetFrameRate = 60;
		// vSync is turned off because targetFrameRate is ignored while vSyncCount is non-zero.
		QualitySettings.vSyncCount = 0;
	}
	
	// Update is called once per frame
	public void Update () {
		if (Time.timeScale > 0 ){
		if( start_pressed == true && playerPref.isDead != true){
		// The step uses the same formula as the camera: 6 units per second plus a per-frame
		// speed1. speed1 grows by 0.0016 per second and stops at 0.12, which takes about 75
		// seconds.
		FrameStep = Time.deltaTime * 6  + speed1;
		transform.position = new Vector3(transform.position.x,transform.position.y,transform.position.z + FrameStep);
		if( speed1 < 0.12f){
			 speed1 += (Time.deltaTime * 0.0016f);
             playerPref.animSpeed = playerPref.animSpeed + Time.deltaTime * 0.003f;
			}
		}
		if( start_pressed == true && playerPref.isDead ){
			 // dead_speed falls by 0.1 per frame, not per second, so from 2 it runs out in about
			 // 20 frames and from 10 in about 100. It can dip just below zero for one frame before
			 // the else branch clamps it to 0.
			 if( dead_speed > 0 ){
			 	dead_speed -= 0.1f;
			 }
			 else if( dead_speed < 0 ) dead_speed = 0;
			 // Moves the object toward negative z, so the runner slides backward after death.
			 FrameStep = Time.deltaTime * dead_speed;
			 transform.position = new Vector3(transform.position.x,transform.position.y,transform.position.z - FrameStep);
			  
		} 
		 }
		
	}
	
	public void start_button(){
		start_pressed = true;
	}
	
	public void force_forword(){
		// Shifts the object 20 units toward negative z.
		gameObject.transform.position = new Vector3(gameObject.transform.position.x,gameObject.transform.position.y,gameObject.transform.position.z - 20); 
	}
	
	public void ressurrect(){
		FrameStep = 0;
		speed1 = 0;
		playerPref.animSpeed = 1;
	}
}
