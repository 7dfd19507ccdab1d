/*
 * Terrain tile that registers with the Spawner on start and destroys itself once its z offset from
 * the Spawner is below -35. While biom is 1, it requests grass once that offset is 30 or less;
 * reset allows another request.
 */
using UnityEngine;

[System.Serializable]
public class terrainPos : MonoBehaviour {
	public int distance;
	public Spawner playerPref;
	public bool canSpawn;
	public CaveAtmosphere cave_script;
	public Texture TerrainTexture1;
	public Texture TerrainTexture2;
	public Material TerrainMaterial;
	public terrainPos() {
		this.canSpawn = true;
	}
	public virtual void Start() {
		this.playerPref = ((Spawner)UnityEngine.Object.FindObjectOfType(typeof(Spawner)));
		this.cave_script = ((CaveAtmosphere)UnityEngine.Object.FindObjectOfType(typeof(CaveAtmosphere)));
		this.playerPref.plane_find();
	}
	public virtual void Update() {
		this.distance = ((int)(base.transform.position.z - this.playerPref.transform.position.z));
		if (this.distance < -35)
			UnityEngine.Object.Destroy(base.gameObject);
		if (this.distance <= 30 && this.canSpawn && this.playerPref.biom == 1) {
			this.playerPref.SpawnGrass();
			this.canSpawn = false;
		}
	}
	public virtual void reset() {
		this.canSpawn = true;
	}
}
