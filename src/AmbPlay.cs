/*
 * Tracks the vehicle's health and shows it on a fill bar. Every collision with anything not tagged
 * "ground" costs 5 points, and at zero the camera's GameSetup is flagged as crashed. Trigger
 * volumes named destination1 and destination4 snap the vehicle to a preset pose, freeze its
 * physics and advance the shared GameSetup.destinationCount. The first then hands control to the
 * doctor after one second. A door trigger shows a button whose OpenDoor handler plays both door
 * animations.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;


public class AmbPlay : MonoBehaviour {

    public GameObject doorOpenBtn;
    public GameObject door1, door2;
    public GameObject[] destination;
    public GameObject doctor;
    /// <summary>
    /// maxHealth must be nonzero because Update divides by it; with maxHealth 100, twenty
    /// non-ground collisions at 5 points each bring health to 0.
    /// </summary>
    public float maxHealth, currentHealth;
    public Image healthBar;

    // Use this for initialization
    void Start()
    {
        currentHealth = maxHealth;
    }

    // Update is called once per frame
    void Update()
    {

        if (currentHealth <= 0)
        {
            // This runs on every frame while health is at or below zero, so the crash flag is set
            // again each frame rather than once.
            GameObject.Find("MainCamera").GetComponent<GameSetup>().isCrashed = true;
        }
        healthBar.fillAmount = currentHealth / maxHealth;
    }
    void OnCollisionEnter(Collision colInfo)
    {
        if (colInfo.gameObject.tag != "ground")
        {
            Debug.Log("Collided");
            currentHealth = currentHealth - 5;
        }
    }
    void OnTriggerEnter(Collider colInfo)
    {
        if (colInfo.gameObject.name == "destination1")
        {
            Debug.Log("Reached");

            // Snapping to destination[0]'s pose and making the body kinematic stops physics from
            // moving the vehicle while control passes over, and deactivating the trigger object
            // keeps it from firing again.
            transform.position = destination[0].transform.position;
            transform.eulerAngles = destination[0].transform.eulerAngles;
            colInfo.gameObject.SetActive(false);
            gameObject.GetComponent<Rigidbody>().isKinematic = true;
            GameSetup.destinationCount = GameSetup.destinationCount + 1;
            Debug.Log("Ambulance enetered");
            StartCoroutine(SwitchControlDelay(1));
        }

        if (colInfo.gameObject.name == "destination4")
        {
            transform.position = destination[1].transform.position;
            transform.eulerAngles = destination[1].transform.eulerAngles;
            colInfo.gameObject.SetActive(false);
            gameObject.GetComponent<Rigidbody>().isKinematic = true;
            // Unlike destination1, the count here is raised only after the two-second wait in
            // LevelFinishDelay.
            StartCoroutine(LevelFinishDelay(2));
        }

        if (colInfo.gameObject.name == "DoorOpen")
        {
            doorOpenBtn.SetActive(true);
        }
    }
    void OnTriggerExit(Collider colInfo)
    {
        if (colInfo.gameObject.name == "DoorOpen")
        {
            doorOpenBtn.SetActive(false);
        }
    }
    public void OpenDoor()
    {
        doorOpenBtn.SetActive(false);
        // Disabling the trigger's collider keeps it from showing the button again once the doors
        // are opening.
        GameObject.Find("DoorOpen").GetComponent<BoxCollider>().enabled = false;
        door1.GetComponent<Animation>().CrossFade("door1Open");
        door2.GetComponent<Animation>().CrossFade("door2Open");
    }

    IEnumerator SwitchControlDelay(float time)
    {
        yield return new WaitForSeconds(time);
        GameObject.Find("MainCamera").GetComponent<GameSetup>().switchControl = true;
        doctor.SetActive(true);
    }

    IEnumerator LevelFinishDelay(float time)
    {
        yield return new WaitForSeconds(time);
        GameSetup.destinationCount = GameSetup.destinationCount + 1;
    }
}
