/*
 * Plays one-shot effects through a single AudioSource. Each method swaps the clip before calling
 * Play, so a new effect cuts off the one that is playing. Volume is loaded from the PlayerPrefs
 * key "sounds" (1 if absent), mirrored on the slider, and saved whenever VolumeChange runs.
 */
using UnityEngine;

[System.Serializable]
public class sounds : MonoBehaviour {
	public AudioSource audio;
	public AudioClip pick_up;
	public AudioClip hurt_dirt;
	public AudioClip hurt_mob;
	public AudioClip expl;
	public float volume;
	public UnityEngine.UI.Slider volume_slider;
	public virtual void Start() {
		if (UnityEngine.PlayerPrefs.HasKey("sounds"))
			this.volume = UnityEngine.PlayerPrefs.GetFloat("sounds"); else this.volume = 1.0f;
		this.volume_slider.value = this.volume;
		base.GetComponent<AudioSource>().volume = this.volume;
	}
	public virtual void Update() {
	}
	public virtual void pickUp() {
		base.GetComponent<AudioSource>().clip = this.pick_up;
		base.GetComponent<AudioSource>().Play();
	}
	public virtual void hurtDirt() {
		base.GetComponent<AudioSource>().clip = this.hurt_dirt;
		base.GetComponent<AudioSource>().Play();
	}
	public virtual void hurtMob() {
		base.GetComponent<AudioSource>().clip = this.hurt_mob;
		base.GetComponent<AudioSource>().Play();
	}
	public virtual void explosion() {
		base.GetComponent<AudioSource>().clip = this.expl;
		base.GetComponent<AudioSource>().Play();
	}
	/// <summary>
	/// The spider and zombie components read the same "sounds" key every frame, so saving here is
	/// how their volume follows this slider.
	/// </summary>
	public virtual void VolumeChange() {
		this.volume = this.volume_slider.value;
		base.GetComponent<AudioSource>().volume = this.volume;
		UnityEngine.PlayerPrefs.SetFloat("sounds", this.volume);
	}
}
