using UnityEngine;

// The car's steering wheel: dragging it sideways turns it within its lock and steers the car.
public class Rotation : MonoBehaviour {

	public GameObject wheel;

	private CarController car;
	private bool held;
	private float lastX;
	private RaycastHit hit;

	void Start () {
		car = GetComponent<CarController>();
	}

	void Update () {

		if(Input.GetMouseButtonDown(0)){
			held = Physics.Raycast(car.hcamera.ScreenPointToRay(Input.mousePosition), out hit) && hit.collider.gameObject == wheel;
			lastX = Input.mousePosition.x;
		}

		if(held && Input.GetMouseButton(0)){
			car.totalRotation = Mathf.Clamp(car.totalRotation + Input.mousePosition.x - lastX, -270, 270);
			lastX = Input.mousePosition.x;
		}else{
			// Let go, the wheel comes back to the centre.
			held = false;
			car.totalRotation = 0;
		}

		car.steer = car.totalRotation / car.divider;
		wheel.transform.localRotation = Quaternion.Euler(0, 0, -car.totalRotation);
	}
}
