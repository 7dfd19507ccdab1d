/*
 * Plays one of three zombie sounds, picked at random on start, the first time the sibling
 * AutoDestr reports a distance under 15, and only once per object. Volume follows the PlayerPrefs
 * "sounds" key each frame.
 */
using UnityEngine;

[System.Serializable]
public class zombie : MonoBehaviour {
	public AutoDestr autodestr;
	public int sound_rand;
	public AudioClip zom1;
	public AudioClip zom2;
	public AudioClip zom3;
	public bool played;
	public UnityEngine.UI.Slider volume_slider;
	public float volume;
	public virtual void Start() {
		this.autodestr = ((AutoDestr)base.GetComponent(typeof(AutoDestr)));
		// Truncating a float in 1..4 gives 1 to 3; an exact 4, which float Range can return, plays
		// nothing.
		this.sound_rand = ((int)UnityEngine.Random.Range(1.0f, 4.0f));
		if (UnityEngine.PlayerPrefs.HasKey("sounds")) {
			this.volume = UnityEngine.PlayerPrefs.GetFloat("sounds");
			base.GetComponent<AudioSource>().volume = this.volume;
		} else this.volume = 1.0f;
	}
	public virtual void Update() {
		if (UnityEngine.PlayerPrefs.HasKey("sounds")) {
			this.volume = UnityEngine.PlayerPrefs.GetFloat("sounds");
			base.GetComponent<AudioSource>().volume = this.volume;
		}
		if (this.autodestr.distance < 15 && !this.played) {
			if (this.sound_rand == 1) {
				base.GetComponent<AudioSource>().clip = this.zom1;
				base.GetComponent<AudioSource>().Play();
				this.played = true;
			} else if (this.sound_rand == 2) {
				base.GetComponent<AudioSource>().clip = this.zom2;
				base.GetComponent<AudioSource>().Play();
				this.played = true;
			} else if (this.sound_rand == 3) {
				base.GetComponent<AudioSource>().clip = this.zom3;
				base.GetComponent<AudioSource>().Play();
				this.played = true;
			}
		}
	}
}
