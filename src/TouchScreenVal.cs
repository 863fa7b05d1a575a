using UnityEngine;

[System.Serializable]
public class TouchScreenVal {

	public Rect AreaTouch;
	public Texture2D AreaTexture;

	private bool dragging;
	private Vector2 lastPosition;

	// How far the pointer moved since the last frame while it is held inside the area. Touches
	// always count; the mouse only when mouseDirection is true.
	public Vector2 OnDragDirection(bool mouseDirection){

		Vector2 position = Input.mousePosition;
		bool held = Input.touchCount > 0 && Input.GetTouch(0).phase != TouchPhase.Ended || mouseDirection && Input.GetMouseButton(0);
		if(Input.touchCount > 0)
			position = Input.GetTouch(0).position;

		if(!held || !AreaTouch.Contains(position)){
			dragging = false;
			return Vector2.zero;
		}

		Vector2 direction = dragging ? position - lastPosition : Vector2.zero;
		dragging = true;
		lastPosition = position;
		return direction;
	}

	public void Draw(){

		if(AreaTexture != null){
			GUI.DrawTexture(AreaTouch, AreaTexture);
		}
	}
}
