/*
 * Keeps this AudioSource's volume equal to the saved "sounds" preference, checking it every frame.
 * When no value is saved, the field is set to 1 and the source's volume is left unchanged.
 */
using UnityEngine;

[System.Serializable]
public class ender_sound : MonoBehaviour {
	public float volume;
	// Use this for initialization
	public void Start () {
		if(PlayerPrefs.HasKey("sounds"))
         {
            volume = PlayerPrefs.GetFloat("sounds");
            GetComponent<AudioSource>().volume = volume;
		}
		else
		{
			volume = 1f;
		}
	}
	
	// Update is called once per frame
	public void Update () {
		if(PlayerPrefs.HasKey("sounds"))
         {
            volume = PlayerPrefs.GetFloat("sounds");
            GetComponent<AudioSource>().volume = volume;
		}
	}
}
