/*
 * A coin that steps aside from hills, trees, lava and animals, calls score_up on the Spawner when
 * the Player touches it, and asks for the next coin once it is within 30 units. Lanes sit at x =
 * -2, 0 and 2. The coin destroys itself once it is more than 15 units behind the Spawner. All its
 * references are looked up in Start.
 */
using UnityEngine;

[System.Serializable]
public class coin : MonoBehaviour {
	public int distance;
	public Spawner playerPref;
	public bool canSpawn = true;
	public CaveAtmosphere cave_script;
	public Texture tex1;
	public Texture tex2;
	public Material mat;
	public bool trig;
	public Rigidbody rig;
	public sounds sound;
	
	public void OnCollisionEnter( Collision coll ) {
	    	if( coll.gameObject.tag == "Hill"  || coll.gameObject.tag == "hill_top"){
			// Landing on a hill or hill top raises the coin to height 2.
			transform.position = new Vector3(transform.position.x,2,transform.position.z);
			trig = true;
	    }
	}
	
	public void OnTriggerStay (Collider coll) {
	   if( coll.gameObject.tag == "Hill" || coll.gameObject.tag == "tree"){
	    	trig = true;
	    	// Exact float comparisons mean only a coin sitting exactly on a lane is moved. A side
	    	// lane goes to the centre, and the centre goes to a random side.
	    	if (gameObject.transform.position.x == 2){
				transform.position = new Vector3(transform.position.x - 2,transform.position.y,transform.position.z);	
			}
			else if (gameObject.transform.position.x == -2){
				transform.position = new Vector3(transform.position.x + 2,transform.position.y,transform.position.z);	
			}
			else if (gameObject.transform.position.x == 0){
				// The float range cast to int gives 0 or 1, and 2 only at the exact upper bound,
				// so both sides are about equally likely.
				int el = (int)Random.Range(0f,2f);
				if( el == 0) transform.position = new Vector3(transform.position.x + 2,transform.position.y,transform.position.z);
				else transform.position = new Vector3(transform.position.x - 2,transform.position.y,transform.position.z);
			}
		    }
		if( coll.gameObject.tag == "lava" || coll.gameObject.tag == "animal" ){
			// Lifts the coin to height 2.2 above lava or an animal.
			gameObject.transform.position = new Vector3(gameObject.transform.position.x,2.2f,gameObject.transform.position.z);
			}
		if( coll.gameObject.tag == "Player" ){
		   
		   sound.pickUp();
		   	playerPref.score_up();
	    	Object.Destroy(gameObject);
	    }
        }
        
	public void Start () {
		rig = (Rigidbody)GetComponent("Rigidbody");
	    playerPref = (Spawner)FindObjectOfType(typeof(Spawner));
	    cave_script = (CaveAtmosphere)FindObjectOfType(typeof(CaveAtmosphere));
	    	sound = (sounds)FindObjectOfType(typeof(sounds));
	}
	
	public void Update () {
		distance = (int )(transform.position.z - playerPref.transform.position.z);
		if (distance < -15 ) Destroy (gameObject);
		// Each coin requests the next coin once, and canSpawn blocks further requests until reset.
		// WakeUp restarts physics if the body was asleep.
		if(distance <= 30 && canSpawn) {
				playerPref.SpawnCoin();
				canSpawn = false;
				rig.WakeUp();
				}
	}
	
	public void reset (){
		canSpawn = true;
	}
}
