/*
 * Turns saved progress into which level buttons are usable. Start copies ten integer flags from
 * PlayerPrefs into fields, and Update reads those cached flags every frame to swap each level's
 * open button against its locked counterpart. The flag for level N decides the button for level
 * N+1, so completing one level opens the next. Pressing R writes zero to all ten stored keys.
 */
using UnityEngine;

public class LevelManager : MonoBehaviour {

	private int levelCompleted;
	private GameObject levelButton;

	/// <summary>
	/// Cached flags: 0 keeps the next level locked and 1 opens it, while any other value leaves
	/// that pair of buttons as it was.
	/// </summary>
	private int level01;
	private int level02;
	private int level03;
	private int level04;
	private int level05;
	private int level06;
	private int level07;
	private int level08;
	private int level09;
	private int level10;


	public GameObject level01B;
	public GameObject level02B;
	public GameObject level03B;
	public GameObject level04B;
	public GameObject level05B;
	public GameObject level06B;
	public GameObject level07B;
	public GameObject level08B;
	public GameObject level09B;
	public GameObject level10B;

	/// <summary>
	/// Locked variants start at level 02 because the first level has no earlier flag to gate it,
	/// and level01B is never toggled here.
	/// </summary>
	public GameObject level02LB;
	public GameObject level03LB;
	public GameObject level04LB;
	public GameObject level05LB;
	public GameObject level06LB;
	public GameObject level07LB;
	public GameObject level08LB;
	public GameObject level09LB;
	public GameObject level10LB;


	// Use this for initialization
	void Start () {
		
		// PlayerPrefs.GetInt yields 0 for a missing key, so on a first run levels 2 to 10 all show
		// their locked buttons.
		level01 = PlayerPrefs.GetInt ("level01");
		level02 = PlayerPrefs.GetInt ("level02");
		level03 = PlayerPrefs.GetInt ("level03");
		level04 = PlayerPrefs.GetInt ("level04");
		level05 = PlayerPrefs.GetInt ("level05");
		level06 = PlayerPrefs.GetInt ("level06");
		level07 = PlayerPrefs.GetInt ("level07");
		level08 = PlayerPrefs.GetInt ("level08");
		level09 = PlayerPrefs.GetInt ("level09");
		level10 = PlayerPrefs.GetInt ("level10");
	}
	
	// Update is called once per frame
	void Update () {
	
		// Example: level01 = 1 activates level02B and hides level02LB, and with 0 the reverse
		// holds; the same pattern repeats for each pair up to level 10.
		if(level01 == 0){
			
			level02B.SetActive(false);
			level02LB.SetActive(true);
		}
		else if(level01 == 1){
			
			level02B.SetActive(true);
			level02LB.SetActive(false);
		}

		if(level02 == 0){
			
			level03B.SetActive(false);
			level03LB.SetActive(true);
		}
		else if(level02 == 1){
			
			level03B.SetActive(true);
			level03LB.SetActive(false);
		}

		if(level03 == 0){

			level04B.SetActive(false);
			level04LB.SetActive(true);
		}
		else if(level03 == 1){

			level04B.SetActive(true);
			level04LB.SetActive(false);
		}

		if(level04 == 0){

			level05B.SetActive(false);
			level05LB.SetActive(true);
		}
		else if(level04 == 1){

			level05B.SetActive(true);
			level05LB.SetActive(false);
		}

		if(level05 == 0){

			level06B.SetActive(false);
			level06LB.SetActive(true);
		}
		else if(level05 == 1){

			level06B.SetActive(true);
			level06LB.SetActive(false);
		}

		if(level06 == 0){
			
			level07B.SetActive(false);
			level07LB.SetActive(true);
		}
		else if(level06 == 1){
			
			level07B.SetActive(true);
			level07LB.SetActive(false);
		}

		if(level07 == 0){

			level08B.SetActive(false);
			level08LB.SetActive(true);
		}
		else if(level07 == 1){

			level08B.SetActive(true);
			level08LB.SetActive(false);
		}

		if(level08 == 0){

			level09B.SetActive(false);
			level09LB.SetActive(true);
		}
		else if(level08 == 1){

			level09B.SetActive(true);
			level09LB.SetActive(false);
		}

		if(level09 == 0){

			level10B.SetActive(false);
			level10LB.SetActive(true);
		}
		else if(level09 == 1){

			level10B.SetActive(true);
			level10LB.SetActive(false);
		}

		// Only the stored keys are cleared; the cached fields are not reread, so the buttons keep
		// their current state until Start runs again, such as after a scene reload.
		if(Input.GetKeyDown(KeyCode.R)){
			
			PlayerPrefs.SetInt("level01", 0);
			PlayerPrefs.SetInt("level02", 0);
			PlayerPrefs.SetInt("level03", 0);
			PlayerPrefs.SetInt("level04", 0);
			PlayerPrefs.SetInt("level05", 0);
			PlayerPrefs.SetInt("level06", 0);
			PlayerPrefs.SetInt("level07", 0);
			PlayerPrefs.SetInt("level08", 0);
			PlayerPrefs.SetInt("level09", 0);
			PlayerPrefs.SetInt("level10", 0);
		}
	}
}
