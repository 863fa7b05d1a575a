/*
 * Drives a level-select screen: Awake bounds the saved count of open levels, and Update makes that
 * many level objects clickable and loads a scene when one is clicked.
 */
using UnityEngine;

public class LevelSelection : MonoBehaviour {

	public bool check;

	public GameObject backBtn;
	public GameObject loading;

	private RaycastHit hit;
	public GameObject[] levels;
	public Camera UIcamera;
	public int levelOpen;

	public AudioClip bsound; 

	// Use this for initialization
	void Awake () {
		
		Debug.Log(PlayerPrefs.GetInt("LevelOpen"));
		// A missing or zero count becomes 1, and counts of 6 or more become 5.
		if(PlayerPrefs.GetInt("LevelOpen") == 0)
		{
			
			PlayerPrefs.SetInt("LevelOpen", 1);
		}

		if(PlayerPrefs.GetInt("LevelOpen") >= 6)
		{
			
			PlayerPrefs.SetInt("LevelOpen", 5);
		}

		levelOpen = PlayerPrefs.GetInt("LevelOpen");
	}

	void Start () {
	
	}

	void Update(){

		if(Input.GetKeyUp(KeyCode.Escape) && Application.platform == RuntimePlatform.Android)
		{

			Application.LoadLevel ("main");
		}

		// Needs levels to hold at least levelOpen entries; each open level gets a live collider so
		// the raycast can hit it, and its sprite is hidden.
		for(int i = 0; i < levelOpen; i++){

			levels[i].GetComponent<BoxCollider>().enabled = true;
			levels[i].GetComponent<SpriteRenderer>().enabled = false;
		}

		check = Physics.Raycast (UIcamera.ScreenPointToRay(Input.mousePosition), out hit);

		if(Input.GetMouseButtonDown(0))
		{
			
			Debug.Log("level");
			
			if(hit.collider != null && hit.collider.gameObject != backBtn)
			{
				loading.SetActive(true);
				
				// The clicked object's name is used as the scene name, so each level object must
				// be named after its scene.
				Application.LoadLevel(hit.collider.name);
				
				Debug.Log("level");
			}
			else if (hit.collider != null && hit.collider.gameObject == backBtn)
			{
				
				Application.LoadLevel(Application.loadedLevel-1);
			}
		}
	}
}
