using UnityEngine;

public class Utils {

	// Lengths are laid out for a screen 800 pixels wide.
	public static float getX(float x){

		return x * Screen.width / 800f;
	}
}
