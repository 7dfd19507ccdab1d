/*
 * Forest chunk behaviour. On start it finds the Spawner, reports itself to it unless tagged
 * "start", and rolls random numbers that decide which dangers, hills, horses and animals the
 * Spawner creates for this chunk. Each frame it measures its z offset from the Spawner and
 * destroys itself once that offset is below -20. While the Spawner's biom is 1, it spawns the next
 * forest piece 60 units ahead, once, when the offset reaches zero.
 */
using UnityEngine;

[System.Serializable]
public class forest_spawn : MonoBehaviour {
	public int distance;
	public Spawner playerPref;
	public bool canSpawn;
	public CaveAtmosphere cave_script;
	public int cave_distance;
	public bool canSpawnTree;
	public int RandMin;
	public int RandMax;
	public int tree_rand;
	public int horse_spawn;
	public GameObject forest_pref;
	public forest_spawn() {
		this.canSpawn = true;
		this.canSpawnTree = true;
		this.RandMax = 4;
	}
	public virtual void Start() {
		this.playerPref = ((Spawner)UnityEngine.Object.FindObjectOfType(typeof(Spawner)));
		this.distance = ((int)(base.transform.position.z - this.playerPref.transform.position.z));
		if (base.gameObject.tag != "start")
			this.playerPref.forest_find();
		// Integer Range excludes RandMax, so with the default 0 and 4 the roll is 0 to 3, and only
		// 3 takes the denser branch with two dangers.
		this.tree_rand = UnityEngine.Random.Range(this.RandMin, this.RandMax);
		// Float Range can return 2.0 itself, which casts to 2 and matches neither horse branch.
		this.horse_spawn = ((int)UnityEngine.Random.Range(0.0f, 2.0f));
		if (this.canSpawnTree && this.tree_rand != 3) {
			this.playerPref.SpawnDanger();
			if (this.horse_spawn == 0)
				this.playerPref.SpawnDangerHill(); else if (this.horse_spawn == 1) {
				this.playerPref.SpawnHorse();
				this.playerPref.SpawnDangerHill();
			}
			this.playerPref.SpawnAnimal();
		} else if (this.canSpawnTree && this.tree_rand == 3) {
			this.playerPref.SpawnDanger();
			this.playerPref.SpawnDanger();
			this.playerPref.SpawnDangerHill();
			this.playerPref.SpawnAnimal();
		}
	}
	public virtual void Update() {
		this.distance = ((int)(base.transform.position.z - this.playerPref.transform.position.z));
		if (this.distance < -20)
			UnityEngine.Object.Destroy(base.gameObject);
		if (this.distance <= 0 && this.canSpawn && this.playerPref.biom == 1) {
			this.SpawnForest();
			this.canSpawn = false;
		}
	}
	public virtual void biom_detection() {
		this.cave_script = ((CaveAtmosphere)UnityEngine.Object.FindObjectOfType(typeof(CaveAtmosphere)));
		this.cave_distance = ((int)(base.transform.position.z - this.cave_script.transform.position.z));
	}
	public virtual void SpawnForest() {
		float x = -1;
		float y = 1;
		float z = 60;
		UnityEngine.Vector3 position;
		UnityEngine.Quaternion rotation;
		GameObject Spawn;
		position = new UnityEngine.Vector3(x, y, (z + base.transform.position.z));
		rotation = (UnityEngine.Quaternion.identity);
		rotation.eulerAngles = new UnityEngine.Vector3(0, 0, 0);
		Spawn = ((GameObject)UnityEngine.Object.Instantiate(this.forest_pref, position, rotation));
		UnityEngine.StaticBatchingUtility.Combine(Spawn);
	}
}
