/*
 * Crossfades background music between two clips on one AudioSource, following the Spawner's biom
 * once the start button is pressed: biom 2 fades track1 out, switches to track2 and fades it in,
 * and biom 1 does the reverse. Fade-out and fade-in share currentLerpTime and LerpProgress, so
 * both are zeroed at each clip switch and whenever a fade-in reaches its target. The target volume
 * is read from the slider each frame and stored in PlayerPrefs under "music".
 */
using UnityEngine;

[System.Serializable]
public class music : MonoBehaviour {
	public Spawner spawner;
	public AudioClip track1;
	public AudioClip track2;
	public bool paused;
	public float audio1Volume;
	public float audio2Volume;
	public float volume;
	public UnityEngine.UI.Slider volume_slider;
	public bool track2Playing;
	public float lerpTime;
	public float currentLerpTime;
	public float LerpProgress;
	public RunnerMotion SpeedCamera;
	public music() {
		this.audio1Volume = 1.0f;
		this.lerpTime = 2.0f;
	}
	public virtual void Start() {
		if (UnityEngine.PlayerPrefs.HasKey("music"))
			this.volume = UnityEngine.PlayerPrefs.GetFloat("music"); else this.volume = 1.0f;
		this.volume_slider.value = this.volume;
		this.audio1Volume = this.volume;
	}
	public virtual void Update() {
		this.volume = this.volume_slider.value;
		// A timeScale of zero freezes all fading, so nothing changes while the game is paused.
		if (UnityEngine.Time.timeScale > 0)
			if (this.spawner.biom == 2 && this.spawner.start_button_pressed) {
				this.fadeOut();
				// The 0.01 threshold stands for silence, and the switch to the other clip waits
				// until the fade-out has brought the volume under it.
				if (this.audio1Volume <= 0.01f) {
					if (!this.track2Playing) {
						this.track2Playing = true;
						base.GetComponent<AudioSource>().clip = this.track2;
						base.GetComponent<AudioSource>().Play();
						this.currentLerpTime = 0;
						this.LerpProgress = 0;
					}
					this.fadeIn();
				}
			} else if (this.spawner.biom == 1 && this.spawner.start_button_pressed) {
				this.fadeOut1();
				if (this.audio2Volume <= 0.01f) {
					if (this.track2Playing) {
						this.track2Playing = false;
						base.GetComponent<AudioSource>().clip = this.track1;
						base.GetComponent<AudioSource>().Play();
						this.currentLerpTime = 0;
						this.LerpProgress = 0;
					}
					this.fadeIn1();
				}
			}
	}
	public virtual void fadeIn() {
		if (this.audio2Volume < this.volume) {
			// A finished fade follows a louder slider at once instead of fading in again from zero.
			if (this.LerpProgress == 0 && this.audio2Volume > 0.01f) this.LerpProgress = 1; else this.LerpTime();
			this.audio2Volume = (UnityEngine.Mathf.Lerp(0.0f, this.volume, this.LerpProgress));
			base.GetComponent<AudioSource>().volume = this.audio2Volume;
		} else if (this.audio2Volume >= this.volume) {
			this.currentLerpTime = 0;
			this.LerpProgress = 0;
		}
	}
	public virtual void fadeIn1() {
		if (this.audio1Volume < this.volume) {
			// A finished fade follows a louder slider at once instead of fading in again from zero.
			if (this.LerpProgress == 0 && this.audio1Volume > 0.01f) this.LerpProgress = 1; else this.LerpTime();
			this.audio1Volume = (UnityEngine.Mathf.Lerp(0.0f, this.volume, this.LerpProgress));
			base.GetComponent<AudioSource>().volume = this.audio1Volume;
		} else if (this.audio1Volume >= this.volume) {
			this.currentLerpTime = 0;
			this.LerpProgress = 0;
		}
	}
	public virtual void fadeOut() {
		if (this.audio1Volume > 0.01f) {
			this.LerpTime();
			// Fades down from the slider volume rather than from the current level, so moving the
			// slider mid-fade makes the level jump before it keeps falling.
			this.audio1Volume = (UnityEngine.Mathf.Lerp(this.volume, 0.0f, this.LerpProgress));
			base.GetComponent<AudioSource>().volume = this.audio1Volume;
		}
	}
	public virtual void fadeOut1() {
		if (this.audio2Volume > 0.01f) {
			this.LerpTime();
			this.audio2Volume = (UnityEngine.Mathf.Lerp(this.volume, 0.0f, this.LerpProgress));
			base.GetComponent<AudioSource>().volume = this.audio2Volume;
		}
	}
	public virtual void LerpTime() {
		// The fade gets shorter as the camera's FrameStep grows; with FrameStep 0 a fade lasts 3
		// seconds.
		this.lerpTime = 3 / (this.SpeedCamera.FrameStep + 1);
		this.currentLerpTime += UnityEngine.Time.deltaTime;
		if (this.currentLerpTime > this.lerpTime)
			this.currentLerpTime = this.lerpTime;
		// Linear progress is clamped to 0..1 and then shaped by smootherstep, 6t^5 - 15t^4 +
		// 10t^3, so fades ease in and out: t 0.25 gives about 0.10, and t 0.5 gives 0.5.
		this.LerpProgress = this.currentLerpTime / this.lerpTime;
		this.LerpProgress = (this.LerpProgress * this.LerpProgress * this.LerpProgress * (this.LerpProgress * (6.0f * this.LerpProgress - 15.0f) + 10.0f));
	}
	public virtual void button_pressed() {
		UnityEngine.PlayerPrefs.SetFloat("music", this.volume);
		// Restarts track1 at the slider volume and syncs audio1Volume, so the first fade-out
		// begins from that level.
		base.GetComponent<AudioSource>().clip = this.track1;
		base.GetComponent<AudioSource>().Play();
		base.GetComponent<AudioSource>().volume = this.volume;
		this.audio1Volume = this.volume;
	}
	public virtual void pause() {
		// Toggles between paused and playing; both paths reapply the slider volume and save it.
		if (!this.paused) {
			base.GetComponent<AudioSource>().volume = this.volume;
			base.GetComponent<AudioSource>().Pause();
			this.paused = true;
			UnityEngine.PlayerPrefs.SetFloat("music", this.volume);
		} else if (this.paused) {
			base.GetComponent<AudioSource>().volume = this.volume;
			base.GetComponent<AudioSource>().Play();
			this.paused = false;
			UnityEngine.PlayerPrefs.SetFloat("music", this.volume);
		}
	}
	public virtual void save_volume() {
		this.volume = this.volume_slider.value;
		UnityEngine.PlayerPrefs.SetFloat("music", this.volume);
	}
}
