/*
 * Simpler forest chunk. On start it asks the Spawner for one danger and one danger hill, and it
 * destroys itself once its z offset from the Spawner is below -25. While biom is 1, it hands the
 * next forest spawn to the Spawner once that offset drops to zero or below.
 */
using UnityEngine;

[System.Serializable]
public class forest_spawn1 : MonoBehaviour {
	public int distance;
	public Spawner playerPref;
	public bool canSpawn;
	public CaveAtmosphere cave_script;
	public int cave_distance;
	public bool canSpawnTree;
	public forest_spawn1() {
		this.canSpawn = true;
		this.canSpawnTree = true;
	}
	public virtual void Start() {
		this.playerPref = ((Spawner)UnityEngine.Object.FindObjectOfType(typeof(Spawner)));
		this.distance = ((int)(base.transform.position.z - this.playerPref.transform.position.z));
		if (this.canSpawnTree) {
			this.playerPref.SpawnDanger();
			this.playerPref.SpawnDangerHill();
		}
	}
	public virtual void Update() {
		this.distance = ((int)(base.transform.position.z - this.playerPref.transform.position.z));
		if (this.distance < -25)
			UnityEngine.Object.Destroy(base.gameObject);
		if (this.distance <= 0 && this.canSpawn && this.playerPref.biom == 1) {
			this.playerPref.SpawnForest();
			// Cleared so the spawn runs only once per chunk, even though the condition stays true
			// on every later frame.
			this.canSpawn = false;
		}
	}
	public virtual void biom_detection() {
		this.cave_script = ((CaveAtmosphere)UnityEngine.Object.FindObjectOfType(typeof(CaveAtmosphere)));
		this.cave_distance = ((int)(base.transform.position.z - this.cave_script.transform.position.z));
	}
}
