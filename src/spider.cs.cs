/*
 * Plays one of four spider sounds, chosen at random on start, the first time the sibling AutoDestr
 * reports a distance under 5, and never again for this object. Volume follows the PlayerPrefs
 * "sounds" key each frame, so a change saved elsewhere also reaches a sound that is already
 * playing.
 */
using UnityEngine;

[System.Serializable]
public class spider : MonoBehaviour {
	public AutoDestr autodestr;
	public int sound_rand;
	public AudioClip spider1;
	public AudioClip spider2;
	public AudioClip spider3;
	public AudioClip spider4;
	public bool played;
	public UnityEngine.UI.Slider volume_slider;
	public float volume;
	public virtual void Start() {
		this.autodestr = ((AutoDestr)base.GetComponent(typeof(AutoDestr)));
		// Float Range gives 1 up to 5 inclusive; truncation yields 1 to 4, and a rare exact 5
		// matches no clip, so that spider stays silent.
		this.sound_rand = ((int)UnityEngine.Random.Range(1.0f, 5.0f));
		this.volume_slider = ((UnityEngine.UI.Slider)UnityEngine.Object.FindObjectOfType(typeof(UnityEngine.UI.Slider)));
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
		if (this.autodestr.distance < 5 && !this.played) {
			if (this.sound_rand == 1) {
				base.GetComponent<AudioSource>().clip = this.spider1;
				base.GetComponent<AudioSource>().Play();
				this.played = true;
			} else if (this.sound_rand == 2) {
				base.GetComponent<AudioSource>().clip = this.spider2;
				base.GetComponent<AudioSource>().Play();
				this.played = true;
			} else if (this.sound_rand == 3) {
				base.GetComponent<AudioSource>().clip = this.spider3;
				base.GetComponent<AudioSource>().Play();
				this.played = true;
			} else if (this.sound_rand == 4) {
				base.GetComponent<AudioSource>().clip = this.spider4;
				base.GetComponent<AudioSource>().Play();
				this.played = true;
			}
		}
	}
}
