/*
 * Turns touch drags into player actions. A touch start records the origin, each move compares the
 * current point with it, and travel of more than 30 pixels on either axis fires an action. Firing
 * clears all four flags, so the vertical check in the same frame is skipped and a drag fires one
 * action. The flags are set again only when a touch ends.
 */
using UnityEngine;

[System.Serializable]
public class swipe_input : MonoBehaviour {
	public Player player;
	public JumpController player_cam;
	public UnityEngine.Vector2 FirstPoint;
	public UnityEngine.Vector2 LastPoint;
	public bool left_swipe;
	public bool right_swipe;
	public bool up_swipe;
	public bool down_swipe;
	public swipe_input() {
		this.left_swipe = true;
		this.right_swipe = true;
		this.up_swipe = true;
		this.down_swipe = true;
	}
	public virtual void Update() {
		foreach (UnityEngine.Touch touch in UnityEngine.Input.touches) {
			if (touch.phase == UnityEngine.TouchPhase.Began) {
				this.FirstPoint = touch.position;
				this.LastPoint = touch.position;
			}
			if (touch.phase == UnityEngine.TouchPhase.Moved) {
				this.LastPoint = touch.position;
				// A positive difference means the finger moved left; for example, moving from x
				// 200 to x 160 gives 40, which passes the 30 threshold.
				if (this.FirstPoint.x - this.LastPoint.x > 30 && this.left_swipe) {
					this.player.swipe_left();
					this.left_swipe = false;
					this.right_swipe = false;
					this.up_swipe = false;
					this.down_swipe = false;
				} else if (this.FirstPoint.x - this.LastPoint.x < -30 && this.right_swipe) {
					this.player.swipe_right();
					this.left_swipe = false;
					this.right_swipe = false;
					this.up_swipe = false;
					this.down_swipe = false;
				}
				// Screen y grows upward, so a negative difference is an upward drag and calls
				// Jump.
				if (this.FirstPoint.y - this.LastPoint.y < -30 && this.up_swipe) {
					this.player_cam.Jump();
					this.left_swipe = false;
					this.right_swipe = false;
					this.up_swipe = false;
					this.down_swipe = false;
				} else if (this.FirstPoint.y - this.LastPoint.y > 30 && this.up_swipe) {
					this.player_cam.swipe_down();
					this.left_swipe = false;
					this.right_swipe = false;
					this.up_swipe = false;
					this.down_swipe = false;
				}
			}
			if (touch.phase == UnityEngine.TouchPhase.Ended) {
				this.left_swipe = true;
				this.right_swipe = true;
				this.up_swipe = true;
				this.down_swipe = true;
			}
		}
	}
}
