// Stand-in of the on-screen joystick plug-in (not its code). While the pointer, having gone down
// within radius of the joystick's screen position, is held, the axis is its offset from where it
// went down over the radius, at most 1; XAxisTransform moves along x and YAxisTransform along z.
using UnityEngine;

public class EasyJoystick : MonoBehaviour
{
	public Transform XAxisTransform, YAxisTransform;
	public float speed = 5, radius = 60;
	bool held;
	Vector2 downAt;

	void Update ()
	{
		Vector2 pointer = Input.mousePosition;
		if (Input.GetMouseButtonDown (0)) {
			held = (pointer - (Vector2)transform.position).magnitude <= radius;
			downAt = pointer;
		}
		held &= Input.GetMouseButton (0);
		if (!held) return;
		Vector2 axis = (pointer - downAt) / radius;
		if (axis.magnitude > 1) axis = axis / axis.magnitude;
		if (XAxisTransform != null) XAxisTransform.position = XAxisTransform.position + new Vector3 (axis.x * speed * Time.deltaTime, 0, 0);
		if (YAxisTransform != null) YAxisTransform.position = YAxisTransform.position + new Vector3 (0, 0, axis.y * speed * Time.deltaTime);
	}
}
