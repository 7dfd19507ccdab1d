/*
 * Slides this object between lanes at x = -1.5, 0 and 1.5 when the arrow keys are pressed, easing
 * it toward the chosen lane every frame; trigger contacts only set stop.
 */
using UnityEngine;

[System.Serializable]
public class NewBehaviourScript : MonoBehaviour
{
	public float speed;
	
	public bool canTurnLeft = true;
    public bool canTurnRight = true;
	public bool center;
	public bool stop;
	public float targetX;
	public Vector3 targetPosition;
	
	public virtual void OnTriggerEnter (Collider coll)
    {
        if(coll.tag == "Trigger")
            stop = true;
    
    }
	
	public virtual void OnTriggerExit (Collider coll)
    {
        if(coll.tag == "Trigger")
            stop = true;
    
    }
	
	public virtual void Start ()
    {
        speed = 10;
		targetPosition = new Vector3(0, 0, 0);
    }
	
	public virtual void Update ()
    {	
		// Lerping from the current position by deltaTime * speed eases exponentially. At 60 fps
		// and speed 10, each frame covers about a sixth of the remaining gap, and y and z are
		// pulled to 0.
		this.transform.localPosition = Vector3.Lerp(this.transform.localPosition, targetPosition, Time.deltaTime * speed);
		
		if(Input.GetKeyDown(KeyCode.LeftArrow)) 
		{ 
			// Steps of 1.5 are exact in float arithmetic, so the equality test reliably stops the
			// lane at the edge.
			if(targetX == -1.5f) {} // no
			else
			{
				targetX -= 1.5f;
				targetPosition = new Vector3(targetX, 0, 0); 
			}
		}
		
		if(Input.GetKeyDown(KeyCode.RightArrow)) 
		{ 
			if(targetX == 1.5f) {} // no
			else
			{
				targetX += 1.5f;
				targetPosition = new Vector3(targetX, 0, 0); 
			}
		}
    }
}
