/*
 * Plays the fuse animation and sound once, when the AutoDestr distance drops below 5. The
 * AudioSource volume follows the saved "sounds" preference and is reapplied every frame, so
 * changes made elsewhere take effect live.
 */
using UnityEngine;

[System.Serializable]
public class creeper : MonoBehaviour {
	public AutoDestr autodestr;
	public int sound_rand;
	public AudioClip creep_fuse;
	public AudioClip creep_explosion;
	public bool played;
	public int fuseHash = Animator.StringToHash("fuse");
	public UnityEngine.UI.Slider volume_slider ;
	public float volume ;
	// Use this for initialization
	public void Start () {
		autodestr = GetComponent<AutoDestr>();
		sound_rand = (int)Random.Range(1f,4f);
		volume_slider = (UnityEngine.UI.Slider)FindObjectOfType(typeof(UnityEngine.UI.Slider));
		 if(PlayerPrefs.HasKey("sounds"))
         {
            volume = PlayerPrefs.GetFloat("sounds");
            GetComponent<AudioSource>().volume = volume;
		}
		else
		{
			// Without a saved value, only the field is set to 1 and the AudioSource keeps its own
			// volume.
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
		// played latches true, so the trigger and the fuse clip fire only once per creeper.
		if(autodestr.distance < 5 && played != true){
		GetComponent<Animator>().SetTrigger(fuseHash);
		GetComponent<AudioSource>().clip = creep_fuse;
		GetComponent<AudioSource>().Play();
		played = true;
		}
	}
}
