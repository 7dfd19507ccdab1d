/*
 * Rewrites the first 24 texture coordinates of this object's mesh so that six groups of four
 * vertices each sample their own cell of a 3 by 3 atlas, using its bottom two rows.
 */
using UnityEngine;

[System.Serializable]
public class uvmap : MonoBehaviour {
	public virtual void Start() {
		UnityEngine.MeshFilter meshFilter = ((UnityEngine.MeshFilter)this.GetComponent(typeof(UnityEngine.MeshFilter)));
		UnityEngine.Mesh mesh = null;
		if (meshFilter != null)
			mesh = meshFilter.mesh;
		UnityEngine.Vector2[] uvs = mesh.uv;
		uvs[0] = new UnityEngine.Vector2(0.0f, 0.0f);
		uvs[1] = new UnityEngine.Vector2(0.333f, 0.0f);
		uvs[2] = new UnityEngine.Vector2(0.0f, 0.333f);
		uvs[3] = new UnityEngine.Vector2(0.333f, 0.333f);
		uvs[8] = new UnityEngine.Vector2(0.334f, 0.0f);
		uvs[9] = new UnityEngine.Vector2(0.666f, 0.0f);
		uvs[4] = new UnityEngine.Vector2(0.334f, 0.333f);
		uvs[5] = new UnityEngine.Vector2(0.666f, 0.333f);
		uvs[10] = new UnityEngine.Vector2(0.667f, 0.0f);
		uvs[11] = new UnityEngine.Vector2(1, 0.0f);
		uvs[6] = new UnityEngine.Vector2(0.667f, 0.333f);
		uvs[7] = new UnityEngine.Vector2(1, 0.333f);
		// Each cell starts 0.001 past the previous one, for example 0.334 after 0.333, which
		// leaves a thin unused strip between neighbours.
		uvs[12] = new UnityEngine.Vector2(0.0f, 0.334f);
		uvs[14] = new UnityEngine.Vector2(0.333f, 0.334f);
		uvs[15] = new UnityEngine.Vector2(0.0f, 0.666f);
		uvs[13] = new UnityEngine.Vector2(0.333f, 0.666f);
		uvs[16] = new UnityEngine.Vector2(0.334f, 0.334f);
		uvs[18] = new UnityEngine.Vector2(0.666f, 0.334f);
		uvs[19] = new UnityEngine.Vector2(0.334f, 0.666f);
		uvs[17] = new UnityEngine.Vector2(0.666f, 0.666f);
		uvs[20] = new UnityEngine.Vector2(0.667f, 0.334f);
		uvs[22] = new UnityEngine.Vector2(1, 0.334f);
		uvs[23] = new UnityEngine.Vector2(0.667f, 0.666f);
		uvs[21] = new UnityEngine.Vector2(1, 0.666f);
		mesh.uv = uvs;
	}
}
