/*
 * Drives the Animator on this object through hashed parameter names: two methods fire one-shot
 * triggers and two set bools to true. Nothing in this class sets those bools back to false.
 */
using UnityEngine;

[System.Serializable]
public class AnimationController : MonoBehaviour {
	public Animator anim;
	/// <summary>
	/// Each hash is computed once when the component is created, so every call passes an int
	/// instead of looking up the parameter by name.
	/// </summary>
	public int transHash = Animator.StringToHash("start_button");
	public int jontHash = Animator.StringToHash("jont");
	public int gameoHash = Animator.StringToHash("gameover");
	public int aliveHash = Animator.StringToHash("alive");
	
	// Use this for initialization
	public void Start () {
		anim = (Animator)GetComponent("Animator");
	}
	
	// Update is called once per frame
	public void Update () {
		
	}
	
	public void start_button(){
		anim.SetTrigger(transHash);
	}
	
	public void PlayJontAnimation(){
		anim.SetTrigger(jontHash);
	}
	
	public void peace(){
		 anim.SetBool(gameoHash, true);
	}
	public void alive(){
		 anim.SetBool(aliveHash, true);
	}
}
