/*
 * Runs one level's countdown, destination sequence and dialogues. Update lowers timePassed only
 * while pauseActive is false, shows only destinations[destinationCount], and switches between
 * pedal controls and the joystick by switchControl. When time runs out, the car crashes or the
 * level finishes, it freezes Time.timeScale and opens the matching dialogue. Button handlers
 * pause, resume, start the level and load scenes by build index. The two network callbacks pass
 * the response data, or null on failure, to the ads initialiser.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SelteMex;

public class GameSetup : PELDERIXNetworkHandlerDelegate {

    public GameObject timeBar, healthBar, successDialogue, timeUpDialogue, crashDialogue, missionStatementDialogue, pauseButton, pauseDialogue, levelDialogue, startCallDialogue;
    public GameObject brake, gear, race, joyStick, miniMapCamera;

	public TextMesh timeText, levelText;
    public float maxTime, timePassed;
    bool timeUp;
	public GameObject ambulance, doctor;
    public bool isLevelFinish, isCrashed, pauseActive, switchControl;
    public static int destinationCount;
    public GameObject[] destinations, miniMapIcons;

    void Start ()
    {
        Time.timeScale = 1;
        // The clock counts down from maxTime.
        timePassed = maxTime;
        // pauseActive stays true until btn_Play, so the clock and controls stay off while the
        // mission statement shows.
        pauseActive = true;
        timeUp = false;
        destinationCount = 0;
        missionStatementDialogue.SetActive(true);
        pauseButton.SetActive(false);
        timeBar.SetActive(false);
        TenlogixAds.getInterestitial("GamePlay1");
    }

	void Update ()
    {
        Debug.Log("Detination" + destinationCount);
        if (!pauseActive)
            timePassed -= Time.deltaTime;
		// Shown as three digits each, e.g. 45.6 left of 120 reads "046/120".
		timeText.text = Mathf.Round (timePassed).ToString("000") + "/"+maxTime.ToString("000");
		// The level number is the build index minus 1, e.g. index 3 shows "Level 2".
		levelText.text = "Level " + (Application.loadedLevel - 1);

        if (Input.GetKeyDown(KeyCode.Escape) && !pauseActive)
        {
            btn_Pause();
        }

        // Exactly one destination is active: the one whose index equals destinationCount. None is
        // active once the count passes the last index.
        for (int i = 0; i < destinations.Length; i++)
        {
            if(destinationCount == i)
            {
                destinations[i].SetActive(true);
            }else
            {
                destinations[i].SetActive(false);
            }
        }

        // A non-empty icon array needs at least two entries. Icon 0 shows at count 0 and icon 1 at
        // count 3.
        if (miniMapIcons.Length > 0)
        {
            if(destinationCount == 0)
                miniMapIcons[0].SetActive(true);
            else miniMapIcons[0].SetActive(false);
            
            if (destinationCount == 3)
                miniMapIcons[1].SetActive(true);
            else miniMapIcons[1].SetActive(false);
        }
        if(destinationCount >= destinations.Length)
        {
            isLevelFinish = true;
        }

        if (switchControl && !pauseActive)
        {
            ambulance.GetComponent<Rotation>().enabled = false;
            race.SetActive(false);
            gear.SetActive(false);
            brake.SetActive(false);
            joyStick.SetActive(true);
        }
        else if(!switchControl && !pauseActive)
        {
            ambulance.GetComponent<Rotation>().enabled = true;
            race.SetActive(true);
            gear.SetActive(true);
            brake.SetActive(true);
            joyStick.SetActive(false);
        }

        if (pauseActive)
        {
            timeBar.SetActive(false);
            healthBar.SetActive(false);
            pauseButton.SetActive(false);
            miniMapCamera.SetActive(false);

            if (switchControl)
            {
                joyStick.SetActive(false);
            }
            else if(!switchControl)
            {
                ambulance.GetComponent<Rotation>().enabled = false;
                race.SetActive(false);
                gear.SetActive(false);
                brake.SetActive(false);
            }
        }
        else if(!pauseActive)
        {
            timeBar.SetActive(true);
            healthBar.SetActive(true);
            pauseButton.SetActive(true);
            miniMapCamera.SetActive(true);
            if (switchControl)
            {
                joyStick.SetActive(true);
            }
            else if(!switchControl)
            {
                ambulance.GetComponent<Rotation>().enabled = true;
                race.SetActive(true);
                gear.SetActive(true);
                brake.SetActive(true);
            }
        }

        // && binds tighter than ||, so this reads (time out and not yet timed up) or (crashed and
        // not paused). Setting pauseActive and timeUp keeps it from firing again.
        if (timePassed <= 0 && !timeUp || isCrashed && !pauseActive)
        {
            timeUp = true;
            Time.timeScale = 0;
            pauseActive = true;
            if (timePassed <= 0)
            {
                timeUpDialogue.SetActive(true);
            }else if(isCrashed)
            {
                crashDialogue.SetActive(true);
            }
            TenlogixAds.getInterestitial("GamePlay");
            Debug.Log("TimeUp");
        }

        if (isLevelFinish && !pauseActive)
        {
            Time.timeScale = 0;
            pauseActive = true;
            successDialogue.SetActive(true);
            Debug.Log("level finished");
            TenlogixAds.getInterestitial("GamePlay");
            // LevelOpen only ever rises to the current build index. The per-level key uses two
            // digits, e.g. index 3 writes "level02".
            if(PlayerPrefs.GetInt("LevelOpen") < Application.loadedLevel)
            {
                PlayerPrefs.SetInt ("LevelOpen", Application.loadedLevel);
            }
            PlayerPrefs.SetInt("level" + (Application.loadedLevel - 1).ToString("00"), 1);
        }
    }

    public void btn_Pause()
    {
        Time.timeScale = 0;
        pauseActive = true;
        pauseDialogue.SetActive(true);
        TenlogixAds.getInterestitial("Pause");
    }

    public void btn_Resume()
    {
        Time.timeScale = 1;
        pauseActive = false;
        pauseDialogue.SetActive(false);
    }

    /// <summary>
    /// WaitForSeconds counts scaled time, so the start-call dialogue hides two seconds later unless
    /// timeScale is zero.
    /// </summary>
    public void btn_Play()
    {
        startCallDialogue.SetActive(true);
        StartCoroutine(LevelDelay(2));
        pauseActive = false;
        missionStatementDialogue.SetActive(false);
    }
    public void btn_main()
    {
        Application.LoadLevel(0);
    }
    public void btn_next()
    {
        Application.LoadLevel(Application.loadedLevel + 1);
    }
    public void btn_restart()
    {
        Application.LoadLevel(Application.loadedLevel);

    }

    IEnumerator LevelDelay(float time)
    {
        yield return new WaitForSeconds(time);
        startCallDialogue.SetActive(false);
    }

    public override void NetworkCallFailure(string errorMsg) {
        TenlogixAds.init(null);
    }

    public override void NetworkCallSuccess(string data) {
        TenlogixAds.init(data);
    }
}
