/*
 * Turns touch drags into a smoothed first-person look. Update reads a drag vector from touchAim,
 * adds it to target yaw and pitch, eases the actual angles toward those targets, and applies yaw
 * to this object and yaw plus pitch to PlayerCamera. Optional noise, a fading stun offset and a
 * breath multiplier are layered on, and Holdbreath, Stun and Aim let other code feed in values
 * between frames.
 */
using UnityEngine;

public class TouchScreenController : MonoBehaviour {

	public float minimumX = -360F;
	public float maximumX = 360F;
	public float minimumY = -60F;
	public float maximumY = 60F;
	public float delayMouse = 3F;
	public float noiseX = 0.1F;
	public float noiseY = 0.1F;

	private float breathHolderValtarget = 1f;
	private float breathHolderVal = 1f;

	public float sensitivityXMult = 1;
	public float sensitivityYMult = 1;
	public float sensitivityX = 15F;
	public float sensitivityY = 15F;
	
	public TouchScreenVal touchAim;
	private float rotationX = 0F;
	private float rotationY = 0F;
	private float targetRotationX = 0F;
	private float targetRotationY = 0F;
	private float noisedeltaX;
	private float noisedeltaY;
	private Vector2 mouseDirection;

	public Camera PlayerCamera;
	private Quaternion originalRotation;
	private float stunY;

	public bool Noise = false;
	
	[HideInInspector] public Vector3 direction;
	
	public float TouchSensMult = 0.05F;
	
	[HideInInspector] public Vector3 rotationDif;
	[HideInInspector] public Vector3 positionDif;
	
	private Vector3 lastRotation;
	private Vector3 lastPosition;
	private Vector3 localCameraPositionTemp;
	
	private Quaternion localCameraRotationTemp;
	private Vector3 localCameraRotationOffset;
	
	void Start () 
	{
		originalRotation = transform.localRotation;
	}

	void FixedUpdate () 
	{
		
	}
	
	void Update () 
	{
		
		Vector2 mouse = touchAim.OnDragDirection(true);
		
		Aim(new Vector2(mouse.x , -mouse.y) * TouchSensMult);
		
		// stunY loses a twentieth of its value each frame, for example 10 becomes 9.5, so a Stun
		// kick fades back to level.
		stunY += (0 - stunY) / 20;
		
		if (Noise)
		{
			noisedeltaX += (Mathf.Cos(Time.time) * Random.Range(-10, 10) / 5 * noiseX - noisedeltaX) / 100 * Time.timeScale;
			noisedeltaY += (Mathf.Sin(Time.time) * Random.Range(-10, 10) / 5 * noiseY - noisedeltaY) / 100* Time.timeScale;
		}
		else
		{
			noisedeltaX = 0;
			noisedeltaY = 0;
		}
		
		// breathHolderVal scales only the noise.
		targetRotationX += mouseDirection.x * sensitivityX * sensitivityXMult + noisedeltaX * breathHolderVal;
		targetRotationY += mouseDirection.y * sensitivityY * sensitivityYMult + noisedeltaY * breathHolderVal;
		
		
		
		// Each frame closes 1/delayMouse of the remaining gap, for example delayMouse 3, target 30
		// and current 0 give 10; with Time.timeScale at 0 the view stops moving.
		rotationX += (targetRotationX - rotationX) / delayMouse * Time.timeScale;
		rotationY += (targetRotationY - rotationY) / delayMouse * Time.timeScale;

		
		// A full turn equals no turn, so current and target yaw reset to 0 together; resetting
		// only one would make the view swing back a whole turn.
		if (rotationX >= 360)
		{
			rotationX = 0;
			targetRotationX = 0;
		}
		
		if (rotationX <= -360)
		{
			rotationX = 0;
			targetRotationX = 0;
		}

		
		rotationX = ClampAngle (rotationX, minimumX, maximumX);
		rotationY = ClampAngle (rotationY, minimumY, maximumY);
		// Target pitch is clamped as well, so dragging past the limit does not build up a surplus
		// that delays the way back.
		targetRotationY = ClampAngle (targetRotationY, minimumY, maximumY);

		Quaternion xQuaternion = Quaternion.AngleAxis (rotationX, Vector3.up);
		Quaternion yQuaternion = Quaternion.AngleAxis (rotationY + stunY, Vector3.left);
		 
		PlayerCamera.transform.localRotation = originalRotation * xQuaternion * yQuaternion;
		transform.localRotation = originalRotation * xQuaternion;

		

		breathHolderVal += (breathHolderValtarget - breathHolderVal) / 10f;
		
		// Per-frame change in the camera's world angles and local position, measured against the
		// values saved on the previous frame.
		rotationDif = PlayerCamera.transform.rotation.eulerAngles - lastRotation;
		positionDif = PlayerCamera.transform.localPosition - lastPosition;
		
		lastRotation = PlayerCamera.transform.rotation.eulerAngles;
		lastPosition = PlayerCamera.transform.localPosition;
	}

	public void Holdbreath(float val) 
	{
		breathHolderValtarget = val;
	}
	
	public void Stun(float val) 
	{
		stunY = val;
	}
	
	/// <summary>
	/// Shifts the angle by at most one turn before clamping, for example 370 becomes 10 and then
	/// lies within the limits.
	/// </summary>
	static float ClampAngle (float angle, float min, float max) 
	{
		if (angle < -360F)
		{
			angle += 360F;
		}
		if (angle > 360F)
		{
			angle -= 360F;
		}
		return Mathf.Clamp (angle, min, max);
	}
	
	void OnGUI() 
	{
		touchAim.Draw();
	}
	
	public void Aim(Vector2 direction)
	{
		mouseDirection = direction;
	}
}
