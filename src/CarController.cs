/*
 * Drives a four-wheeled Rigidbody through the WheelColliders on the wheels array, using on-screen
 * pads for input. Each active frame, Update reads the mouse in the editor or every touch on other
 * platforms. It sets apply_gas, apply_brakes and the gear flag, then turns them into motor and
 * brake torque on the colliders. Start places the pads against the right screen edge, reads
 * steering and drive settings from PlayerPrefs, and adds two AudioSources; Update raises the idle
 * source's pitch while gas is held. Update does nothing unless isGameStart is true and isPaused
 * and isGameOver are false; Pause also zeroes motor torque and brakes all wheels.
 */
using UnityEngine;

public class CarController : MonoBehaviour {

    /// <summary>
    /// GetCollider reads indices 0 to 3: colliders 0 and 1 get the steer angle, 2 and 3 always get
    /// motor torque, so at least four entries are needed.
    /// </summary>
    public Transform[] wheels;
    public Transform[] frdisks;
    public Transform[] tyre;
    GameObject car;
    public Vector3 Center_of_Mass;
    /// <summary>
    /// Used as the Rigidbody's centre of mass only in frames where the brake is applied; Update
    /// restores Center_of_Mass at the start of each active frame.
    /// </summary>
    public Vector3 Center_of_Mass_Break;
    public float enginePower;
    public float power;
    public float brake;
    public float steer;
    public float currentSpeed;
    public float maxSpeed;
    /// <summary>
    /// Brake torque put on colliders 2 and 3 whenever gas is not applied and no brake is set, so
    /// the car slows when coasting.
    /// </summary>
    public float deacclerationSpeed;
    float yamount = 0;

    public bool isForwardGear = false;
    public bool isjoystickup = false;
    int keypressed;
    public GameObject GasPad, BreakPad, GearPad, joystick, timeTextMesh, excavatorinsand, sandindumper;

    public Sprite gearForward, gearReverse;
    public Sprite joyForward, joyReverse;
    public GameObject excavatorbody;
    public Camera hcamera;
    public float maxSteer = 30;
    /// <summary>
    /// Replaced in Start by 270 divided by the "steer" preference, e.g. the default 15 gives 18.
    /// </summary>
    public float divider = 30;
    private bool front = false;
    private bool back = false;
    public bool apply_gas = false;
    private bool apply_brakes = false;
    private bool isPaused = false;
    private bool animat = false;
    CarController carscript;
    private string gearstring = "Forward";

    Vector3 v3StartRot;
    Vector2 v2Axis;
    float fStartAngle;

    bool flag = false;
    Vector2 lastMousePosition;
    public float totalRotation = 0;
    private bool reachedMaxRotation = false;
    private bool isMouseUp = false;
    private bool isCollisionEnable = true;
    private RuntimePlatform platform;
    RaycastHit hitt;
    public int i;
    RaycastHit hit, hit2;
    Ray ray;
    private bool isGameOver = false;
    WheelHit whit;

    public bool isFourWheelDrive;
    public bool isGameStart;
    
    public AudioClip sound_carIdle;
    public AudioClip sound_raceUp;
    public AudioClip sound_raceDown;
    private bool EngineStart = true;
    public bool soundPlay = true;
    public bool soundStopFlag = true;
    public AudioSource carIdle_audio;
    public AudioSource raceUp_audio;
    public AudioClip crashsound;
    private float timeToCollide;
    /// <summary>
    /// Compared with the level clock in Update: collisions are re-enabled once more than 0.5
    /// seconds have passed since this time.
    /// </summary>
    private string previousCollider = string.Empty;
    Texture2D handleTexture;
    RaycastHit hitinside;
    private bool StartTheCar;
    public AudioClip Carignition;
    public GameObject StartTheCarText;
    public GameObject hornButton;
    public AudioClip hornSound;
    public float Brake;
    bool iscollided;
    bool status;
    bool isGameFinished;
    public bool isGameHasMoreTires;
    private bool touchDown;
    public float forceStrength;

    // Use this for initialization
    void Start () {
        isGameStart = true;

        yamount = 0;
        // Interpolation smooths the rendered body between physics steps.
        GetComponent<Rigidbody>().interpolation = RigidbodyInterpolation.Interpolate;
        timeToCollide = Time.timeSinceLevelLoad;
        isCollisionEnable = true;
        iscollided = false;
        GetComponent<Rigidbody>().centerOfMass = Center_of_Mass;   
		isForwardGear = true;
		isjoystickup = true;
		apply_gas=false;
		apply_brakes=false;
        platform = Application.platform;
        carscript = GetComponent<CarController>();
        flag = false;
		Vector3 temppos;
		// Each pad keeps its screen y and depth; only its screen x is replaced by an offset from
		// the right edge, and the point is mapped back to world space.
		temppos = hcamera.WorldToScreenPoint(GasPad.transform.position);
		temppos.x = Screen.width-Utils.getX(70);
        GasPad.transform.position=hcamera.ScreenToWorldPoint(temppos);

		temppos = hcamera.WorldToScreenPoint(BreakPad.transform.position);
		temppos.x = Screen.width-Utils.getX(180);
        BreakPad.transform.position=hcamera.ScreenToWorldPoint(temppos);

		temppos = hcamera.WorldToScreenPoint(GearPad.transform.position);
		temppos.x = Screen.width-Utils.getX(80);
        GearPad.transform.position=hcamera.ScreenToWorldPoint(temppos);

        // Lower "steer" preferences give a larger divider, e.g. 10 gives 27 and 30 gives 9.
        divider = 270f/PlayerPrefs.GetInt("steer",15);
        isFourWheelDrive = PlayerPrefs.GetInt("fourwheeldrive") == 1;
        sound_carIdle = Resources.Load("Sounds/Car Idle", typeof(AudioClip)) as AudioClip;
        sound_raceUp = Resources.Load("Sounds/Car RaceUp", typeof(AudioClip)) as AudioClip;
        handleTexture = Resources.Load("handle",typeof(Texture2D)) as Texture2D;

        // The idle clip loops and starts two seconds after Start through PlayDelayed.
        carIdle_audio = transform.gameObject.AddComponent<AudioSource>();
        carIdle_audio.clip = sound_carIdle;
        carIdle_audio.playOnAwake = false;
        carIdle_audio.rolloffMode = AudioRolloffMode.Linear;
        carIdle_audio.volume = 1;
        carIdle_audio.loop = true;
        carIdle_audio.PlayDelayed(2);
        StartTheCar = true;
        EngineStart = false;

        raceUp_audio = transform.gameObject.AddComponent<AudioSource>();
        raceUp_audio.clip = sound_raceUp;
        raceUp_audio.playOnAwake = false;
        // The race-up source starts at pitch 0.
        raceUp_audio.pitch = 0;
    }

    public void SoundPlayOneTime() {
        soundPlay = false;
        soundStopFlag = true;
    }

    /// <summary>
    /// Stops the idle loop and resets both flags so soundPlay is true again.
    /// </summary>
    public void SoundStop() {
        carIdle_audio.Stop();
        soundStopFlag = false;
        soundPlay = true;
    }

    public void isGameStarted(bool started){
        isGameStart = started;
    }

    public void Default() {
        GearPad.GetComponent<SpriteRenderer>().sprite = gearForward;
    }
	// Update is called once per frame
	void Update () {

		if (!isPaused && !isGameOver && isGameStart)
        {

            // Defaults to the mouse ray, replaced by the first touch's ray when any touch exists.
            ray = hcamera.ScreenPointToRay(Input.mousePosition);
            if (Input.touchCount>0)
                ray = hcamera.ScreenPointToRay(Input.GetTouch(0).position);


            		// Resetting the centre of mass here means the braking shift lasts only for
            		// frames in which the brake is applied.
            		GetComponent<Rigidbody>().centerOfMass = Center_of_Mass;
			Transform gasPadTransform = GasPad.transform;
			Transform brakePadTransform = BreakPad.transform;
		    gasPadTransform.localRotation = Quaternion.Euler(0, 0, 0);
            brakePadTransform.localRotation = Quaternion.Euler(0, 0, 0);
			// Power and brake are rebuilt from the input flags each frame, so a frame with no gas
			// or brake leaves both at zero.
			power = 0;
			brake = 0;
            int j=0;
            
            Touch touch;
            int touchCount = Input.touchCount;
            if (touchCount == 0)
            {
                // On Android and iOS, lifting every finger releases both pedals.
                if (platform == RuntimePlatform.Android || platform == RuntimePlatform.IPhonePlayer)
                {
                    power = 0;
                    brake = 0;
                    apply_brakes = false;
                    apply_gas = false;
                }
            }

			touchDown = false;
			// Editor branch: gas is checked with GetMouseButton on every held frame, while brake
			// and gear use GetMouseButtonDown. The brake therefore stays applied until the button
			// is released.
			if (platform == RuntimePlatform.OSXEditor || platform == RuntimePlatform.WindowsEditor) {
				ray=hcamera.ScreenPointToRay(Input.mousePosition);
				if (Input.GetMouseButtonUp (0)) {
					apply_gas = false;
					apply_brakes = false;
				}
				if (Physics.Raycast (ray, out hit)) {
					if (Input.GetMouseButton (0)) {
						// Start sets EngineStart to false, so the horn plays on every held frame
						// over the horn button.
						if (hit.collider.gameObject == hornButton && !EngineStart) {
							GetComponent<AudioSource>().PlayOneShot(hornSound);
						}
						if( hit.collider.gameObject == GasPad ){
							Debug.Log(hit.collider.gameObject.name);
							apply_gas =true;
							apply_brakes = false;
							
							
							touchDown = true;
							

						}
					}
					if (Input.GetMouseButtonDown (0)) {
						
						if (hit.collider.gameObject == BreakPad)
						{
							Debug.Log(hit.collider.gameObject.name);
							apply_brakes = true;
							apply_gas =false;
						}
						
						if (hit.collider.gameObject == GearPad)
						{
							Debug.Log(hit.collider.gameObject.name);
							// The sprite is swapped to the gear being switched to before the flag
							// is flipped.
							if(isForwardGear){
								hit.collider.gameObject.GetComponent<SpriteRenderer>().sprite = gearReverse;
							}
							else{
								hit.collider.gameObject.GetComponent<SpriteRenderer>().sprite = gearForward;
							}
							
							isForwardGear = !isForwardGear;
							
						}
						
						
					}
					// Releasing over either pedal clears both pedals and the frame's power and
					// brake.
					if(Input.GetMouseButtonUp(0))
					{
						
						
						if (Physics.Raycast (ray, out hit)) {
							if (hit.collider.gameObject == GasPad
							    ||hit.collider.gameObject == BreakPad
							    ){
								power = 0;
								brake =0;
								apply_brakes = false;
								apply_gas = false;
								
							}
						}
						
					}
				}

				// While gas is held, pitch rises 0.01 per frame until it passes 1.4, e.g. from 1.0
				// in about 41 frames. Otherwise it falls 0.02 per frame toward 1.0, and a negative
				// pitch is clamped to 0.
				if(touchDown){
					if(carIdle_audio.pitch <= 1.4f){
						carIdle_audio.pitch += 0.01f;
					}
				}else{
					if(!touchDown){
					
						if(carIdle_audio.pitch > 1f){
							carIdle_audio.pitch -= 0.02f;
						}else if(carIdle_audio.pitch < 0){
							carIdle_audio.pitch = 0;
						}
					}
				}
			}



			//for mobile diff platform
			else{
            bool isgas = false;
            // First pass over every touch: Began presses a pad or toggles the joystick or gear
            // sprite, and Ended on either pedal releases both.
            for(;j<touchCount && !isGameOver;j++)
            {
                
                    touch = Input.GetTouch(j);
                    ray=hcamera.ScreenPointToRay(touch.position);
                    
                    if (Physics.Raycast(ray, out hit))
                    {
                        
                        if (touch.phase == TouchPhase.Began)
                        {
							// On touch devices the horn depends on StartTheCar, which Start sets
							// to true.
							if (hit.collider.gameObject == hornButton && StartTheCar) {
							GetComponent<AudioSource>().PlayOneShot(hornSound);
						}
                            if (hit.collider.gameObject == GasPad)
                            {
                                apply_gas =true;
                                apply_brakes = false;
                                
                                
                            	touchDown = true;

                            }
                            if (hit.collider.gameObject == BreakPad)
                            {
                                apply_brakes = true;
                                apply_gas =false;
                            }
							if (hit.collider.gameObject == joystick)
		                    {
				
								if(isjoystickup){
									hit.collider.gameObject.GetComponent<SpriteRenderer>().sprite = joyReverse;
								}
								else{
									hit.collider.gameObject.GetComponent<SpriteRenderer>().sprite = joyForward;
								}
								
								isjoystickup = !isjoystickup;

		                    }
							if (hit.collider.gameObject == GearPad)
							{
								
								if(isForwardGear){
									hit.collider.gameObject.GetComponent<SpriteRenderer>().sprite = gearReverse;
								}
								else{
									hit.collider.gameObject.GetComponent<SpriteRenderer>().sprite = gearForward;
								}
								
								isForwardGear = !isForwardGear;
								
							}
							



                        }
                        if (touch.phase == TouchPhase.Ended)
                        {
                            if (hit.collider.gameObject == GasPad
                                ||hit.collider.gameObject == BreakPad
                                )
                            {
                                power = 0;
                                brake =0;
                                apply_brakes = false;
                                apply_gas = false;
                                
                            }
                            
                            
                        }


                        
                    }
                  
            }
            // Second pass: touchDown is true if any touch, in any phase, currently rays onto the
            // gas pad, so holding a finger keeps the gas on.
            touchDown = false;

            for (j = 0; j < touchCount && !isGameOver; j++)
            {
                touch = Input.GetTouch(j);
                ray = hcamera.ScreenPointToRay(touch.position);
                if (Physics.Raycast(ray, out hit))
                {
                    if (hit.collider.gameObject == GasPad)
                    {
                        touchDown = true;
                        break;
                    }
                }
            }

            // Gas is re-asserted only while the idle sound plays and its pitch is at most 1.4.
            // With no finger on the pad, gas is cleared only while the pitch is at least 1, and
            // the pitch then falls by 0.02.
            if(carIdle_audio.isPlaying && touchDown){
                if(carIdle_audio.pitch <= 1.4f){
                    carIdle_audio.pitch += 0.01f;
                    apply_gas = true;
                    apply_brakes = false;
                }
            } else if(carIdle_audio.isPlaying && !touchDown && carIdle_audio.pitch >= 1){
                carIdle_audio.pitch -= 0.02f;
                power = 0;
                brake =0;
                apply_gas = false;
            }

}
			
		    if (apply_gas)
		    {
                gasPadTransform.localRotation = Quaternion.Euler(30, 0, 0);
		        // At or under maxSpeed, gas gives power of 0.6 in forward gear or -0.6 in reverse.
		        // Above it, power stays 0 for this frame.
		        if (Mathf.Abs(currentSpeed) <= maxSpeed)
		        {
		            if (isForwardGear)
		            {
		                power = 0.6f;
		            }
		            else
		            {
		                power = -0.6f;
		            }
		            
		        }
		    }
		    else if (!apply_gas)
		    {
				// Torque set here is overwritten by the brake or drive block below in the same
				// frame.
				GetCollider (2).brakeTorque = deacclerationSpeed;
				GetCollider (3).brakeTorque = deacclerationSpeed;
				GetCollider (2).motorTorque = 0;
				GetCollider (3).motorTorque = 0;
		    }

            if (apply_brakes)
            {
            	brakePadTransform.localRotation = Quaternion.Euler (30, 0, 0);
				GetComponent<Rigidbody> ().centerOfMass = Center_of_Mass_Break;
                // Brake torque scales with body mass, e.g. a mass of 1500 gives 4.5.
                brake = GetComponent<Rigidbody>().mass * 0.003f;
            }

            // Scales the ±0.6 throttle, e.g. an enginePower of 500 gives a motor torque of 300 or
            // -300.
            power = power * enginePower;
            GetCollider (0).steerAngle = steer;
            GetCollider (1).steerAngle = steer;

             // Any positive brake cuts motor torque on all four wheels and brakes them equally, so
             // brake wins over gas in the same frame.
             if (brake > 0)
            {
                GetCollider(0).brakeTorque = brake;
                GetCollider(1).brakeTorque = brake;
                GetCollider(2).brakeTorque = brake;
                GetCollider(3).brakeTorque = brake;
                GetCollider(0).motorTorque = 0;
                GetCollider(1).motorTorque = 0;
                GetCollider(2).motorTorque = 0;
                GetCollider(3).motorTorque = 0;
            }
            else
            {
                GetCollider(0).brakeTorque = 0;
                GetCollider(1).brakeTorque = 0;
                // Rear wheels coast against deacclerationSpeed unless gas is held.
                GetCollider(2).brakeTorque = apply_gas ? 0 : deacclerationSpeed;
                GetCollider(3).brakeTorque = apply_gas ? 0 : deacclerationSpeed;
                GetCollider(2).motorTorque = power;
                GetCollider(3).motorTorque = power;

                // Four-wheel drive gives the front colliders the same torque as the rear ones.
                if(isFourWheelDrive)
                {
                    GetCollider(0).motorTorque = power;
                    GetCollider(1).motorTorque = power;
                }
            }

			// A "steering" preference of 0 turns the disks with the collider steer angle. Any
			// other value uses device tilt, e.g. an acceleration.x of 0.5 turns them 10 degrees.
			if (PlayerPrefs.GetInt ("steering") == 0) {
				frdisks [0].localRotation = Quaternion.Euler (0, GetCollider (0).steerAngle, 0);
				frdisks [1].localRotation = Quaternion.Euler (0, GetCollider (1).steerAngle, 0);
			} else {
				frdisks [0].localRotation = Quaternion.Euler (0, Input.acceleration.x * 20, 0);
				frdisks [1].localRotation = Quaternion.Euler (0, Input.acceleration.x * 20, 0);
			}
            // rpm times 360 divided by 60 is rpm times 6 degrees per second, scaled by the frame
            // time.
            tyre[0].Rotate(GetCollider(0).rpm * 6 * Time.deltaTime, 0, 0);
            tyre[1].Rotate(GetCollider(1).rpm * 6 * Time.deltaTime, 0, 0);
            tyre[2].Rotate(GetCollider(2).rpm * 6 * Time.deltaTime, 0, 0);
            tyre[3].Rotate(GetCollider(3).rpm * 6 * Time.deltaTime, 0, 0);

            if (isGameHasMoreTires)
            {
            }

            // The circumference 2πr, with 6 in place of 2π, times revolutions per hour gives
            // metres per hour; dividing by 1000 gives km/h. E.g. a radius of 0.4 and 300 rpm give
            // 43.2, rounded to 43.
            currentSpeed = (6 * GetCollider(3).radius * GetCollider(3).rpm * 60) / 1000;
            currentSpeed = Mathf.Round(currentSpeed);

            if(Time.timeSinceLevelLoad - timeToCollide > 0.5f && !isCollisionEnable)
            {
                isCollisionEnable = true;
            }

        }
    }

    public void stopAllSounds(){
        
        carIdle_audio.Stop();
    }

	/// <summary>
	/// Fetches the WheelCollider from wheels[n] on every call.
	/// </summary>
	WheelCollider GetCollider(int n)
	{
        return wheels[n].gameObject.GetComponent<WheelCollider>();
	}
	public void ApplyBreaks() {
        Debug.Log(transform.name + " breaks");
    }
    /// <summary>
    /// Used for both pausing and finishing. It releases the pedals, cuts motor torque and brakes
    /// all wheels with mass times 0.01, e.g. 15 for a mass of 1500. After Pause(false), the next
    /// Update sets the torques again.
    /// </summary>
    public void Pause(bool val)
    {
        isGameFinished = val;
        isPaused = val;
		power = 0;
		brake = 0;
		apply_brakes = false;
		apply_gas=false;
		GetCollider (0).brakeTorque = GetComponent<Rigidbody>().mass*0.01f;
        GetCollider (1).brakeTorque = GetComponent<Rigidbody>().mass*0.01f;
        GetCollider (2).brakeTorque = GetComponent<Rigidbody>().mass*0.01f;
        GetCollider (3).brakeTorque = GetComponent<Rigidbody>().mass*0.01f;
		GetCollider (0).motorTorque = 0;
		GetCollider (1).motorTorque = 0;
		GetCollider (2).motorTorque = 0;
		GetCollider (3).motorTorque = 0;
    }
    void SetGameOverWithCrash(bool val)
    {
        isGameOver = val;
    }
	void OnTriggerEnter (Collider colInfo)
	{

	}
    void OnCollisionStay(Collision collision)
    {
    }

    /// <summary>
    /// These three helpers look only at the first touch's phase and return false when there are no
    /// touches.
    /// </summary>
    bool isTouchDown()
    {
        if (Input.touchCount > 0)
            if (Input.GetTouch(0).phase == TouchPhase.Began) return true;
        return false;
    }
    bool isTouchMoved()
    {
        if (Input.touchCount > 0)
            if (Input.GetTouch(0).phase == TouchPhase.Moved) return true;
        return false;
    }
    bool isTouchEnded()
    {
        if (Input.touchCount > 0)
            if (Input.GetTouch(0).phase == TouchPhase.Ended) return true;
        return false;
    }

}
