/*
 * Stone hill that measures its z offset from the cave script's cave_body1. It destroys itself once
 * that offset is over 15 while the Spawner's biom is 1.
 */
using UnityEngine;

[System.Serializable]
public class stone_hill : MonoBehaviour {
	public CaveAtmosphere cave_script;
	public int distance;
	public Spawner spawner;
	public virtual void Start() {
		this.cave_script = ((CaveAtmosphere)UnityEngine.Object.FindObjectOfType(typeof(CaveAtmosphere)));
		this.spawner = ((Spawner)UnityEngine.Object.FindObjectOfType(typeof(Spawner)));
		if (this.cave_script != null && this.spawner != null && this.cave_script.cave_body1 != null)
			this.distance = ((int)(base.transform.position.z - this.cave_script.cave_body1.transform.position.z));
	}
	public virtual void Update() {
		if (this.cave_script != null && this.spawner != null && this.cave_script.cave_body1 != null)
			this.distance = ((int)(base.transform.position.z - this.cave_script.cave_body1.transform.position.z));
		// If cave_body1 is missing, the last measured distance is kept; it starts at 0, so on its
		// own it never triggers removal.
		if (this.cave_script != null && this.spawner != null)
			if (this.distance > 15 && this.spawner.biom == 1)
				UnityEngine.Object.Destroy(base.gameObject);
	}
}
