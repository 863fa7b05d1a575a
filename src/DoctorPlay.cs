/*
 * Drives the on-foot doctor's steps in a level. Entering destination2 shows a first-aid button,
 * and FirstAid runs a timed chain: joystick and minimap off and the count raised, then after 3
 * seconds the hurt objects are swapped for fresh ones, then after 2 more an instruction hides and
 * movement returns. Entering destination3 raises the count at once in most levels. In level4 and
 * level5 it shows a dialogue and, 2 seconds later, raises the count, deactivates the doctor,
 * clears switchControl and unfreezes the ambulance.
 */
using UnityEngine;
using System.Collections;

public class DoctorPlay : MonoBehaviour
{

    public GameObject firstAidDialogue;
    public GameObject firstAidBtn;
    public GameObject InstructionDialogue, InstructionDialogue2;
    public GameObject[] hurtedLoins, freshLoins;
    public GameObject arrow;
    GameObject MiniMapCamera;


    // Use this for initialization
    void Start()
    {
        // The camera is cached here because GameObject.Find returns only active objects, and
        // FirstAid later deactivates it; InstructionDelay could not find it again by name.
        MiniMapCamera = GameObject.Find("MipMapCamera");
    }

    // Update is called once per frame
    void Update()
    {

    }
    void OnTriggerEnter(Collider colInfo)
    {
        if (colInfo.gameObject.name == "destination2")
        {
            firstAidBtn.SetActive(true);
        }

        if (colInfo.gameObject.name == "destination3")
        {
            if (Application.loadedLevelName == "level4" || Application.loadedLevelName == "level5")
            {
                InstructionDialogue2.SetActive(true);
                StartCoroutine(Instruction2Delay(2));
            }
            else {
                // In every level other than level4 and level5, reaching destination3 advances the
                // count immediately with no dialogue.
                GameSetup.destinationCount = GameSetup.destinationCount + 1;
            }
        }
    }
    void OnTriggerExit(Collider colInfo)
    {
        if (colInfo.gameObject.name == "destination2")
        {
            firstAidBtn.SetActive(false);
        }
    }
    public void FirstAid()
    {
        firstAidDialogue.SetActive(true);
        firstAidBtn.SetActive(false);
        GameObject.Find("MoveJoystick").GetComponent<EasyJoystick>().enabled = false;
        // Turning off the destination2 collider keeps the button from reappearing, so the count on
        // the following lines is raised only once for this trigger.
        GameObject.Find("destination2").GetComponent<BoxCollider>().enabled = false;
        MiniMapCamera.SetActive(false);
        GameSetup.destinationCount = GameSetup.destinationCount + 1;
        StartCoroutine(HealingDelay(3));
    }

    IEnumerator HealingDelay(float time)
    {
        yield return new WaitForSeconds(time);
        firstAidDialogue.SetActive(false);
        foreach (GameObject loin in hurtedLoins)
        {
            loin.SetActive(false);
        }
        foreach (GameObject loin in freshLoins)
        {
            loin.SetActive(true);
        }
        arrow.SetActive(false);
        InstructionDialogue.SetActive(true);
        StartCoroutine(InstructionDelay(2));
    }

    IEnumerator InstructionDelay(float time)
    {
        yield return new WaitForSeconds(time);
        InstructionDialogue.SetActive(false);
        MiniMapCamera.SetActive(true);
        GameObject.Find("MoveJoystick").GetComponent<EasyJoystick>().enabled = true;
    }

    IEnumerator Instruction2Delay(float time)
    {
        yield return new WaitForSeconds(time);
        GameSetup.destinationCount = GameSetup.destinationCount + 1;
        // Deactivating this object halts its coroutines, but the remaining lines of this one still
        // run in the same step because no yield follows.
        gameObject.SetActive(false);
        GameObject.Find("MainCamera").GetComponent<GameSetup>().switchControl = false;
        GameObject.Find("ambulance").GetComponent<Rigidbody>().isKinematic = false;
        InstructionDialogue2.SetActive(false);
    }
}
