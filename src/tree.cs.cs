/*
 * Tree that destroys itself on contact with anything tagged "stone" and shifts 7 units along z on
 * each physics step it overlaps a "Hill" trigger. When a cave script exists, it removes itself if
 * its z offset from cave_body1 at start was under 15.
 */
using UnityEngine;

[System.Serializable]
public class tree : MonoBehaviour {
	public bool Falling;
	public CaveAtmosphere cave_script;
	public int distance;
	public virtual void OnCollisionStay(UnityEngine.Collision coll) {
		if (coll.gameObject.tag == "stone")
			UnityEngine.Object.Destroy(base.gameObject);
	}
	public virtual void OnTriggerStay(UnityEngine.Collider coll) {
		if (coll.tag == "Hill") {
			this.Falling = true;
			UnityEngine.Vector3 pos = base.transform.position;
			pos.z += 7;
			base.transform.position = pos;
		}
	}
	public virtual void Start() {
		this.distance = 0;
		this.cave_script = ((CaveAtmosphere)UnityEngine.Object.FindObjectOfType(typeof(CaveAtmosphere)));
		if (this.cave_script != null)
			this.distance = ((int)(base.transform.position.z - this.cave_script.cave_body1.transform.position.z));
	}
	/// <summary>
	/// distance is measured only in Start, so this check uses the starting position.
	/// </summary>
	public virtual void Update() {
		if (this.cave_script != null)
			if (this.distance < 15)
				UnityEngine.Object.Destroy(base.gameObject);
	}
}
