/*
 * A cave segment that registers itself with CaveAtmosphere and asks the Spawner for a spider in
 * Start, plus a stone hill when main_cave.CaveRoll is 1 or 6. When it comes within 40 units while
 * the Spawner's biom is 2, it requests the next segment chosen by CaveRoll, where rolls 1 and 6
 * both map to cave_body_spawn. It destroys itself once it is more than 30 units behind, or when
 * CaveAtmosphere calls destr. The forest methods place forest_pref at x -1, y 1, either 26 or 56
 * units ahead of this segment.
 */
using UnityEngine;

[System.Serializable]
public class cave_body : MonoBehaviour {
	public int distance;
	public Spawner playerPref;
	public bool canSpawn = true;
	public CaveAtmosphere cave_pref;
	public main_cave_body main_cave;
	public GameObject forest_pref;
	// Use this for initialization
	public void Start () {
		cave_pref = (CaveAtmosphere)FindObjectOfType(typeof(CaveAtmosphere));
		playerPref = (Spawner)FindObjectOfType(typeof(Spawner));
		main_cave = (main_cave_body)FindObjectOfType(typeof(main_cave_body));
		// Calling FindCaveBody here lets CaveAtmosphere track the newest segment.
		cave_pref.FindCaveBody();
		playerPref.SpawnSpider();
		if(main_cave.CaveRoll == 1) playerPref.SpawnStoneHill();
		if(main_cave.CaveRoll == 6) playerPref.SpawnStoneHill();
	}
	
	// Update is called once per frame
	public void Update () {
		distance = (int )(transform.position.z - playerPref.transform.position.z);
		// For a roll outside 1 to 6, canSpawn stays true and nothing spawns, so the check repeats
		// every frame.
		if(distance <= 40 && canSpawn && playerPref.biom == 2){
			if(main_cave.CaveRoll == 1){
			playerPref.cave_body_spawn();
			canSpawn = false;
				} 
			else if(main_cave.CaveRoll == 2){
			playerPref.cave_body1_spawn();
			canSpawn = false;
				} 
			else if(main_cave.CaveRoll == 3){
			playerPref.cave_body2_spawn();
			canSpawn = false;
				}
				else if(main_cave.CaveRoll == 4){
			playerPref.cave_body3_spawn();
			canSpawn = false;
				} 
			else if(main_cave.CaveRoll == 5){
			playerPref.cave_body4_spawn();
			canSpawn = false;
				} 
			else if(main_cave.CaveRoll == 6){
			playerPref.cave_body_spawn();
			canSpawn = false;
				}
			 
				}
	    // Self-cleanup once the segment is more than 30 units behind the Spawner.
	    if(distance < -30) destr();
	}
	
	public void reset (){
		canSpawn = true;
	}
	
	 public void destr (){
	 	Destroy(gameObject);
	 }
	 
	 public void SpawnForest(){
	 var x =  -1;
			var y = 1;
			var z = 26;
		Vector3 pos = new Vector3( x, y, z + transform.position.z ); 
		Quaternion rot = Quaternion.identity;
			rot.eulerAngles = new Vector3( 0, 0, 0 );
		GameObject forest = (GameObject)Instantiate(forest_pref,pos,rot);
		// Static batching merges the forest's child meshes, and those parts can no longer be moved
		// one by one afterwards.
		StaticBatchingUtility.Combine(forest);
	 } 
	 public void SpawnForest1(){
	 var x =  -1;
			var y = 1;
			var z = 56;
		Vector3 pos = new Vector3( x, y, z + transform.position.z ); 
		Quaternion rot = Quaternion.identity;
			rot.eulerAngles = new Vector3( 0, 0, 0 );
		GameObject forest = (GameObject)Instantiate(forest_pref,pos,rot);
		StaticBatchingUtility.Combine(forest);
	 } 
}
