/*
 * A double-score pickup that steps aside from hills, trees, lava and animals, calls scoreX2 on the
 * Spawner when the Player touches it, and asks for the next spawn once it is within 30 units.
 * Lanes sit at x = -2, 0 and 2. The pickup removes itself once it is more than 15 units behind the
 * Spawner. All its references are looked up in Start.
 */
using UnityEngine;

[System.Serializable]
public class bonus : MonoBehaviour {
	public int distance;
	public Spawner playerPref;
	public bool canSpawn = true;
	public CaveAtmosphere cave_script;
	public Texture FirstTexture;
	public Texture SecondTexture;
	public Material mat;
	public bool trig;
	public Rigidbody rig;
	public sounds sound;
	
	public void OnCollisionEnter( Collision coll ) {
	    	if( coll.gameObject.tag == "Hill"  || coll.gameObject.tag == "hill_top"){
			// Landing on a hill or hill top raises the pickup to height 2.
			transform.position = new Vector3(transform.position.x,2,transform.position.z);
			trig = true;
	    }
	}
	
	public void OnTriggerStay (Collider coll) {
	    	if( coll.gameObject.tag == "Hill" || coll.gameObject.tag == "tree"){
	    	trig = true;
	    	// These are exact float comparisons, so only a pickup sitting exactly on a lane moves.
	    	// A side lane shifts to the centre, and the centre picks a side at random.
	    	if (gameObject.transform.position.x == 2){
				transform.position = new Vector3(transform.position.x - 2,transform.position.y,transform.position.z);	
			}
			else if (gameObject.transform.position.x == -2){
				transform.position = new Vector3(transform.position.x + 2,transform.position.y,transform.position.z);	
			}
			else if (gameObject.transform.position.x == 0){
				// Casting the float result gives 0 or 1, and 2 only at the exact upper bound, so
				// right and left are about equally likely.
				int el = (int)Random.Range(0f,2f);
				if( el == 0) transform.position = new Vector3(transform.position.x + 2,transform.position.y,transform.position.z);
				else transform.position = new Vector3(transform.position.x - 2,transform.position.y,transform.position.z);
			}
		    
		    }
		if( coll.gameObject.tag == "lava" || coll.gameObject.tag == "animal" ){
			// Lifts the pickup to height 2.2 above lava or an animal.
			gameObject.transform.position = new Vector3(gameObject.transform.position.x,2.2f,gameObject.transform.position.z);
			}
		if( coll.gameObject.tag == "Player" ){
		   sound.pickUp();
		   playerPref.scoreX2();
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
		// canSpawn limits each pickup to one SpawnCoin request until reset is called. WakeUp lets
		// a sleeping Rigidbody start simulating again.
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
