using UnityEngine;

[System.Serializable]
public class horse : MonoBehaviour {
	public float Speed;
	public horse() {
	}
	public virtual void Start() {
	}
	public virtual void Update() {
		// Speed holds this frame's step, not a rate: at 60 fps it is about 0.083.
		this.Speed = ((UnityEngine.Time.deltaTime) * 5);
		float z = base.transform.position.z - this.Speed;
		UnityEngine.Vector3 pos = base.transform.position;
		float z0 = z;
		pos.z = z0;
		UnityEngine.Vector3 pos1 = pos;
		base.transform.position = pos1;
	}
}
