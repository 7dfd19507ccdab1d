/*
 * Cave segment that rolls CaveRoll on start and uses it twice. Rolls of 1 and 6 request a stone
 * hill at once. Later, when the Spawner comes within 40 units while biom is 2, the roll picks
 * which of five cave body spawns to run, once, until reset enables it again.
 */
using UnityEngine;

[System.Serializable]
public class main_cave_body : MonoBehaviour {
	public int distance;
	public Spawner playerPref;
	public bool canSpawn;
	public int RandMin;
	public int RandMax;
	public int CaveRoll;
	public main_cave_body() {
		this.canSpawn = true;
	}
	public virtual void Start() {
		this.playerPref = ((Spawner)UnityEngine.Object.FindObjectOfType(typeof(Spawner)));
		this.cave_rand();
		if (this.CaveRoll == 1)
			this.playerPref.SpawnStoneHill();
		if (this.CaveRoll == 6)
			this.playerPref.SpawnStoneHill();
	}
	public virtual void Update() {
		this.distance = ((int)(base.transform.position.z - this.playerPref.transform.position.z));
		if (this.distance <= 40 && this.canSpawn && this.playerPref.biom == 2) {
			if (this.CaveRoll == 1) {
				this.playerPref.cave_body_spawn();
				this.canSpawn = false;
			} else if (this.CaveRoll == 2) {
				this.playerPref.cave_body1_spawn();
				this.canSpawn = false;
			} else if (this.CaveRoll == 3) {
				this.playerPref.cave_body2_spawn();
				this.canSpawn = false;
			} else if (this.CaveRoll == 4) {
				this.playerPref.cave_body3_spawn();
				this.canSpawn = false;
			} else if (this.CaveRoll == 5) {
				this.playerPref.cave_body4_spawn();
				this.canSpawn = false;
			} else if (this.CaveRoll == 6) {
				this.playerPref.cave_body_spawn();
				this.canSpawn = false;
			}
		}
	}
	public virtual void reset() {
		this.canSpawn = true;
	}
	public virtual void cave_rand() {
		// Integer Range excludes RandMax, so the case 6 branch needs a RandMax of at least 7; a
		// roll outside 1 to 6 spawns nothing and leaves canSpawn set.
		this.CaveRoll = UnityEngine.Random.Range(this.RandMin, this.RandMax);
	}
	public virtual void SpawnCaveBodyFallback() {
		if (this.CaveRoll == 1) {
			this.playerPref.cave_body_spawn();
			this.canSpawn = false;
		} else {
			this.playerPref.cave_body1_spawn();
			this.canSpawn = false;
		}
	}
}
