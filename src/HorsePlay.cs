/*
 * Leads a chain of horses one at a time. The static reachCount, shared by every instance, picks
 * the horse the joystick moves, its arrow and, in level3 and level5, the destination position.
 * When this object's trigger meets a "destination"-tagged collider, the current horse snaps to its
 * parked spot and idles. Then reachCount advances, or, for certain scene and object names, the
 * level is finished on GameSetup or control switches to the truck.
 */
using UnityEngine;

public class HorsePlay : MonoBehaviour {

	public GameObject[] horse, parkedHorse, destinationArray, arrow;
	public GameObject destination, truckDestination, joystick;
	public static int reachCount;


	void Start () {

		reachCount = 0;
	}
	
	void Update () {

		// Wraps the shared index back to 0 once it passes the last horse.
		if (reachCount >= horse.Length)
		{
			reachCount = 0;
		}

		joystick.GetComponent<EasyJoystick>().XAxisTransform = horse[reachCount].transform;
		joystick.GetComponent<EasyJoystick>().YAxisTransform = horse[reachCount].transform;

		if(Application.loadedLevelName == "level3" || Application.loadedLevelName == "level5")
		{
			destination.transform.position = destinationArray[reachCount].transform.position;
		}

		if (!GameObject.Find ("MainCamera").GetComponent<GameSetup>().pauseActive)
		{
			arrow[reachCount].SetActive(true);
		}
		
		
		// The current horse's MoveTowards is disabled every frame.
		horse [reachCount].GetComponent<MoveTowards> ().enabled = false;

		Debug.Log ("reachCount" + reachCount);
	}

	void OnTriggerEnter (Collider colInfo)
	{
		if(colInfo.gameObject.tag == "destination")
		{
			horse [reachCount].transform.position = parkedHorse [reachCount].transform.position;
			arrow[reachCount].SetActive(false);
			horse [reachCount].GetComponent<Animation> ().CrossFade ("Idle03");
			if(Application.loadedLevelName == "level3" || Application.loadedLevelName == "level1")
			{
				if(gameObject.name == "Horse3")
				{
					GameObject.Find("MainCamera").GetComponent<GameSetup>().isLevelFinish = true;
				}else
				{
					reachCount ++;
				}
			}else
			if(Application.loadedLevelName == "level5" && gameObject.name == "Horse5")
			{
				GameObject.Find("MainCamera").GetComponent<GameSetup>().isLevelFinish = true;
			}else if (Application.loadedLevelName == "level4" && gameObject.name == "Horse5")
			{
				truckDestination.SetActive(true);
				destination.SetActive(false);
				GameObject.Find("MainCamera").GetComponent<GameSetup>().switchControl = true;
			}else
			{
				
				reachCount ++;
			}
		}
	}
}
