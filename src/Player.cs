/*
 * Moves the runner between three lanes and plays its animations. A swipe, from an arrow key or a
 * call to swipe_left or swipe_right, counts only after the Spawner's start_button_pressed is set.
 * It moves targetX by 2 within -2 to 2, records the current x and rotation, and restarts three
 * clocks. On each frame while alive, Update advances those clocks, eases them and blends the lane
 * x, body turn and camera offset from the recorded values. death and alive switch Animator
 * triggers and isDead, and alive raises clear_place for half a second.
 */
using UnityEngine;

[System.Serializable]
public class Player : MonoBehaviour
{
	
	public float speed;
	public float rot_speed;
	public float cam_speed;
	public bool canTurnLeft = true;
    public bool canTurnRight = true;
	public bool center;
	public bool stop;
	public float targetX;
	public Vector3 targetPosition;
	
	public Vector3 camTargetPosition;
	public float camTargetX;
	public Animator anim;                          // Reference to the animator component.
													// Public variables for movement values.
	public float animSpeed = 3f;
	public float slideStep;
	public GameObject cam;
	/// <summary>
	/// The trigger names are hashed once here, so SetTrigger receives int ids.
	/// </summary>
	public int leftHash = Animator.StringToHash("left_f");
	public int runHash = Animator.StringToHash("start_button");
	public int deathHash = Animator.StringToHash("death");
	public int aliveHash = Animator.StringToHash("alive");
	public float distanceToTarget;
	
	/// <summary>
	/// The end rotation of the current turn blend; correct_rot is its start.
	/// </summary>
	public Quaternion rot_n;
	public Quaternion h_rot_n;
	
	
	
	public GameObject head;
	/// <summary>
	/// Lane x recorded at the last swipe, used as the fixed start of the lane blend.
	/// </summary>
	public float correct_x;
	public Quaternion correct_rot;
	
	public float lerpTime = 0.5f;
	public float currentLerpTime;
	
	public float cam_lerpTime = 0.5f;
    public float cam_currentLerpTime;
	
	/// <summary>
	/// Duration of the turn blend in seconds; death sets it to 0.5 and alive sets it to 0.125.
	/// </summary>
	public float rotTime = 0.2f;
	public float currentRotTime;
	public bool isReversing;
	
	
	
	public bool dead;
	public RunnerMotion cameraFeedback;
	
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
		anim = (Animator)GetComponent("Animator");
		
		RenderSettings.skybox.SetFloat("_Blend", 0.0f);
        speed = 0;
		cam_speed = 7;
		rot_speed = 10;
		targetPosition = new Vector3(0, 0, 0);
		camTargetPosition = new Vector3(0, 0, 0);
		// Starts a blend from the spawn rotation to upright (270, 0, 0).
		correct_rot = transform.localRotation;
		rot_n = Quaternion.Euler(270, 0, 0);
    }
	
	public bool isDead;
	public float rotLerpProgress;
	public float laneLerpProgress;
	public float camLerpProgress;
	public Spawner playerPref;
	public GameObject body;
	public float body_position;
	
	public bool resurrected;
	
	public bool clear_place;
	public AnimationController cameraRig;
	public virtual void Update ()
    {
		if(!isDead)
		{
		anim.speed = animSpeed;
		distanceToTarget = Mathf.Abs(this.transform.localPosition.x - targetX);
		
		// Each clock is clamped to its duration, so progress never exceeds 1 and the blends settle
		// exactly on their targets.
		currentRotTime += Time.deltaTime;
        if (currentRotTime > rotTime)
            currentRotTime = rotTime;

		
		currentLerpTime += Time.deltaTime;
        if (currentLerpTime > lerpTime)
            currentLerpTime = lerpTime;
			
			
		cam_currentLerpTime += Time.deltaTime;
        if (cam_currentLerpTime > cam_lerpTime)
            cam_currentLerpTime = cam_lerpTime;
			
			
			
		// Нужно ли выполнить разворот. Без этой функции, если игрок при нахождении во время разворота персонажа, 
		//пытается его немедленно развернуть в другую сторону - расчеты летят в тартарары.
		if(transform.localPosition.x != targetX && isReversing == true && distanceToTarget < 1.2f)
		{
			// The blend restarts from the current rotation and resets its clock, so the turn back
			// is smooth. isReversing makes this happen only once per swipe. Swiping from 0 to -2,
			// it fires when x passes about -0.8.
			correct_rot = transform.localRotation;
			rot_n = Quaternion.Euler(270, 0, 0);
			currentRotTime = 0;
			isReversing = false;
		}
		
		
			
		rotLerpProgress = currentRotTime / rotTime;
        // Smootherstep 6t^5 - 15t^4 + 10t^3 starts and ends with zero slope. For example, t = 0.25
        // gives about 0.104 and t = 0.5 gives 0.5.
        rotLerpProgress = rotLerpProgress*rotLerpProgress*rotLerpProgress * (rotLerpProgress * (6f*rotLerpProgress - 15f) + 10f);
		
		
		laneLerpProgress = currentLerpTime / lerpTime;
        laneLerpProgress = laneLerpProgress*laneLerpProgress*laneLerpProgress * (laneLerpProgress * (6f*laneLerpProgress - 15f) + 10f);
		
		
		
		camLerpProgress = cam_currentLerpTime / cam_lerpTime;
        camLerpProgress = camLerpProgress*camLerpProgress*camLerpProgress * (camLerpProgress * (6f*camLerpProgress - 15f) + 10f);
		
		
		
		
		// Движение игрока.
						if(!transform.localPosition.Equals(targetX))
						{ 
						// The camera blends from its current position rather than a recorded
						// start, so it reaches its offset ahead of the curve.
						cam.transform.localPosition = Vector3.Lerp(cam.transform.localPosition, camTargetPosition, camLerpProgress); 
						Vector3 lanePosition = this.transform.localPosition;
						// For example, with a swipe from x = 0 to -2, after 0.25 s of the 0.5 s
						// blend laneLerpProgress is 0.5 and x is -1.
						lanePosition.x = Mathf.Lerp(correct_x, targetX, laneLerpProgress);
						this.transform.localPosition = lanePosition;
						transform.rotation = Quaternion.Lerp(correct_rot, rot_n, rotLerpProgress);
						}
						
		if(Input.GetKeyDown(KeyCode.LeftArrow)) 
		{ 
			swipe_left();
		}
		
		if(Input.GetKeyDown(KeyCode.RightArrow)) 
		{ 
			swipe_right();
		}
		
		
		}
		
		
		// Escape is checked outside the isDead guard, so it quits even while dead.
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			Application.Quit();
		}
		
		// Отвечает за плавный переход к горизонтальному положению после смерти персонажа.
		if(isDead)
		{
		
			// Re-reading the start rotation every frame makes each step blend from where the body
			// already is, so it tilts faster than the curve alone.
			correct_rot = transform.localRotation;
			currentRotTime += Time.deltaTime;
			if (currentRotTime > rotTime)
				currentRotTime = rotTime;
				
			rotLerpProgress = currentRotTime / rotTime;
			rotLerpProgress = rotLerpProgress*rotLerpProgress*rotLerpProgress * (rotLerpProgress * (6f*rotLerpProgress - 15f) + 10f);
			
			
			rot_n = Quaternion.Euler(360, -90, 90);
			transform.rotation = Quaternion.Lerp(correct_rot, rot_n, rotLerpProgress);
			
		}

    }
	
	// Вне update по воле проклятий Юнити иначе не работают.
	public virtual void swipe_left()
					{	
						
						
						// Движемся влево если можно.
						if(targetX == -2) {} // no
						else
						{
							// Swipes are ignored until the Spawner reports that start was pressed.
							if(playerPref.start_button_pressed) // first you need to push start button
							{
							slideStep = Time.deltaTime * -speed;
							// The lanes are -2, 0 and 2, and whole steps keep the equality guard
							// exact. The camera follows by half a step.
							targetX -= 2f;
							camTargetX -= 1f;
							targetPosition = new Vector3(targetX, 0, 0); 
							camTargetPosition = new Vector3(camTargetX, 0, 0); 
							rot_n = Quaternion.Euler(270, -45, 0);
							h_rot_n = Quaternion.Euler(270, 45, 0);
							
							
							// Для плавных ускорений и изменения угла.
							correct_x = this.transform.localPosition.x;
							correct_rot = transform.localRotation;
							speed = 0;
							
							// Zeroing all three clocks lets a swipe made mid-blend start fresh
							// from the recorded x and rotation.
							currentLerpTime = 0;
							currentRotTime = 0;
							cam_currentLerpTime = 0;
							
							
							// Arms the one-time turn back to upright in Update.
							isReversing = true;
							
							
							// чтобы громкость нового эффекта выравнивалась
							cameraFeedback.feedback_cd = false;
							}
						}
					}
					

	public virtual void swipe_right()
					{
						
						
						// Движемся вправо если можно.
						if(targetX == +2) {} // no
						else
						{
							if(playerPref.start_button_pressed) // first you need to push start button
							{
							slideStep = Time.deltaTime * speed;
							// Mirror of swipe_left: the lane moves +2 and the camera +1, and the
							// body turns to yaw 45.
							targetX += 2f;
							camTargetX += 1f;
							targetPosition = new Vector3(targetX, 0, 0); 
							camTargetPosition = new Vector3(camTargetX, 0, 0); 
							rot_n = Quaternion.Euler(270, 45, 0);
							
							
							// Для плавных ускорений и изменения угла.
							correct_x = this.transform.localPosition.x;
							correct_rot = transform.localRotation;
							speed = 0;
							
							currentLerpTime = 0;
							currentRotTime = 0;
							cam_currentLerpTime = 0;
							
							
							isReversing = true;
							
							
							// чтобы громкость нового эффекта выравнивалась
							cameraFeedback.feedback_cd = false;
							}
						}
					}
					
					
	public virtual void start_button()
					{	
						// Only fires the run trigger; movement still depends on the Spawner's
						// start_button_pressed.
						anim.SetTrigger(runHash);
					}
					
					
					
					
	public virtual void death()
					{
						anim.SetTrigger(deathHash);
						// A longer turn time makes the fall to the lying pose (360, -90, 90) take
						// half a second in Update's isDead branch.
						rotTime = 0.5f;
						isDead = true;
						rot_n = Quaternion.Euler(360, -90, 90);
					}
					
					
	public virtual void alive()
					{
						playerPref.restart_button.gameObject.SetActive(false);
						
						// Sets a quick upright turn for recovery.
						rotTime = 0.125f;
						rot_n = Quaternion.Euler(270, 0, 0);
						body.transform.position = new Vector3(body.transform.position.x, body.transform.position.y, body_position);
						// Keeps x, sets z to body_position and lifts y to 3.
						body.transform.position = new Vector3(body.transform.position.x, 3, body_position);
						
						isDead = false;
						dead = false;
						resurrected = true;
						
						anim.SetTrigger(aliveHash);
						
						// Obstacles destroy themselves while clear_place is set; it is lowered shortly
						// after, so the ones spawned later keep coming.
						clear_place = true;
						StartCoroutine(clear_delay());
					}
					
	/// <summary>
	/// Waits half a second of scaled time and then lowers clear_place. If this object is disabled
	/// first, the coroutine stops and the flag stays raised.
	/// </summary>
	public virtual System.Collections.IEnumerator clear_delay()
					{
						yield return new WaitForSeconds(0.5f);
						
						cleared();
					}
					
	public virtual void cleared()
					{
						clear_place = false;
					}
}
