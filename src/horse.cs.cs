/*
 * Moves the object toward negative z at 5 units per second, scaled by frame time.
 */
using UnityEngine;

[System.Serializable]
public class horse : MonoBehaviour {
	public float Speed;
	public virtual void Start() {
	}
	public virtual void Update() {
		this.Speed = UnityEngine.Time.deltaTime * 5;
		UnityEngine.Vector3 pos = base.transform.position;
		pos.z -= this.Speed;
		base.transform.position = pos;
	}
}
