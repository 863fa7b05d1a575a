using UnityEngine;

public class MoveTowards : MonoBehaviour {

	private Transform target;           // Target to follow
	public Transform[] targertArray;
	private int pointCount;

	private  float distance;

	public  float moveSpeed = 5.0f;    // Speed to move
	public  float damping = 6.0f;       // Use to smooth the roation


	// Use this for initialization
	void Start () {

		pointCount = 0;
		// Needs an Animation component with a clip named "Tarsus".
		GetComponent<Animation>().CrossFade("Tarsus");
	}

	// Update is called once per frame
	void Update () {

		// targertArray must not be empty. The target is read before the index advances, so the
		// frame a point is reached still steers at it.
		target = targertArray [pointCount];


		distance = Vector3.Distance(transform.position, target.position);

		// A point counts as reached within 1 unit. After the last point it wraps to the first.
		if(distance < 1){
			pointCount ++;
		}

		if(pointCount == targertArray.Length){
			pointCount = 0;
		}

		// At damping 6 and 60 fps each frame turns about a tenth of the remaining angle. Movement
		// follows the facing rather than the target, so paths curve.
		var rotation = Quaternion.LookRotation(target.position - transform.position);


		// Smoothly rotate towards the target point
		transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * damping);

		// Calculate the forward vector 
		Vector3 forward = transform.forward;

		// Multiply the forward vector by the speed and store in a new vector
		forward *= moveSpeed;

		// Get the character controller and move using the Move method
		GetComponent<CharacterController>().Move(forward * Time.deltaTime);
	}
}
