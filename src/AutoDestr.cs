/*
 * Destroys its own object once it is more than ten units behind the Spawner along z, or on any
 * frame the Player's clear_place flag is raised.
 */
using UnityEngine;

[System.Serializable]
public class AutoDestr : MonoBehaviour
{
	public int distance;
	public Spawner playerPref;
	public bool canSpawn = true;
	public Player player;
	
	public virtual void Start ()
    {
		playerPref = (Spawner)Object.FindObjectOfType(typeof(Spawner));
		player = (Player)Object.FindObjectOfType(typeof(Player));
    }
	
	public virtual void Update ()
    {
		distance = (int)(this.transform.position.z - playerPref.transform.position.z);
		
		if(distance < -10)
		Destroy(this.gameObject);
	
		if(player.clear_place)
		Destroy(this.gameObject);
    }
}
