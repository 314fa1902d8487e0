/*
 * Runs one gameplay scene. Start reads GameManager.Instance.CurrentLevel to pick a Level_Data
 * entry, places and activates its player, points the minimap and camera at it, and copies its
 * objective count and time limit. It then shows the instruction panel with time frozen. For
 * time-based levels, Update counts down each frame, and reaching zero marks the level "Loose" and
 * calls GameManager's LevelCheck. OnLevelCheck plays a failure or success sound, waits briefly,
 * shows the matching result panel, unlocks the next level on success, freezes time and may show an
 * ad.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelManager : MonoBehaviour
{
    //----------------------  Level Sub Panels  ----------------//
    [Header("Game Dialogues")]
    public GameObject LevelComplete;
    public GameObject FinalComplete;
    public GameObject LevelFailed;
    public GameObject GameExit;
    public GameObject Instruction_Panel;

    public GameObject LoadingScreen;
    public GameObject Timer;
    public Text       Timer_txt;
    public Text       InstructionText;

    [Header("SFX Objects")]
    public GameObject Background_SFX;
    public GameObject LevelCompleteSFX;
    public GameObject LevelFailedSFX;
    public GameObject CoundDownSFX;

  
    /*==========================  Game Levels  ========================*/
    [Header("Game Levels")]
    public Level_Data[]  Levels;

    /// <summary>
    /// One-based level number; every lookup uses Current - 1, so CurrentLevel 1 reads Levels[0],
    /// and 0 or anything above Levels.Length throws IndexOutOfRangeException.
    /// </summary>
    private int          Current;
    private bool         isTimerEnabled;
    /// <summary>
    /// Overwritten in ActivateLevel from the level's data, then reduced every frame by GameTimer
    /// while the countdown runs.
    /// </summary>
    public float         LevelTime;

    void Start()
    {
        // Clears the status so that a "Loose" left from earlier play isn't read as a failure here.
        GameManager.Instance.GameStatus = null;
		Application.targetFrameRate = 60;
        Current = GameManager.Instance.CurrentLevel;

        if (Levels [Current - 1].isTimeBased)
        {
            isTimerEnabled = true;
            Timer.SetActive (true);
        }

        else
        {
            isTimerEnabled = false;
            Timer.SetActive (false);
        }

        // ShowInstruction runs last and sets timeScale to 0, so Time.deltaTime is 0 and the
        // countdown doesn't advance until HideInstruction restores it.
        SpawnPlayer();
        ActivateLevel();  
        ShowInstruction();

        //-------------  Hide Banner Ads  -------------//
        ConsoliAds.Instance.HideBanner();
        ConsoliAds.Instance.LogScreen("Current Level" + Current);
    }

    void Update()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            if (Input.GetKey(KeyCode.Escape))
                GameExit.SetActive(true);
        }

        if(isTimerEnabled)
        {
            GameTimer();
        }

    }

    void SpawnPlayer()
    {
        Levels[Current - 1].PlayerMain.transform.position = Levels[Current - 1].SpawnPoint.position;
        Levels[Current - 1].PlayerMain.transform.rotation = Levels[Current - 1].SpawnPoint.rotation;
    }

    //----------  Activate Respective Car Prefabs  --------//
    void ActivateLevel()
    {
        // GameObject.Find returns null when no object has this name, and the chained GetComponent
        // then throws a NullReferenceException.
        GameObject.Find("MiniMap").GetComponent<bl_MiniMap>().m_Target = Levels[Current - 1].PlayerMain;

        Levels[Current-1].LevelObject.SetActive(true);
        Levels[Current-1].PlayerMain.SetActive(true);
        Levels[Current-1].playerControls.SetActive(true);

        //--------------  RCC Package Settings  -------------/
        if(Current == 4)
        {
            // Level 4 turns RCCCameraOrbit off instead of retargeting it; every other level keeps
            // it on and aims it at the player.
            GameObject.Find("RCCMainCamera").GetComponent<RCCCarCamera>().playerCar = Levels[Current - 1].PlayerMain.transform;
            GameObject.Find("RCCMainCamera").GetComponent<RCCCameraOrbit>().enabled = false;
        }

        else
        {
            GameObject.Find("RCCMainCamera").GetComponent<RCCCarCamera>().playerCar = Levels[Current - 1].PlayerMain.transform;
            GameObject.Find("RCCMainCamera").GetComponent<RCCCameraOrbit>().target = Levels[Current - 1].PlayerMain.transform;
        }

        // ObjectiveControl lowers this count, and OnLevelCheck treats 0 as level complete.
        GameManager.Instance.Objectives = Levels[Current - 1].Objective;
        LevelTime                       = Levels[Current - 1].LevelTime;
    }

    public void ShowInstruction()
    {
        AudioListener.pause = true;
        InstructionText.text = Levels[Current - 1].Instruction;
        Instruction_Panel.SetActive (true);
        Time.timeScale = 0;
    }

    public void HideInstruction()
    {
        AudioListener.pause = false;
        Time.timeScale     = 1;
        Instruction_Panel.SetActive (false);
    }

    private void GameTimer()
    {
        
            // The cast binds before the division, so 75.4 seconds gives (int)75 / 60 = 1 and 75 %
            // 60 = 15, shown as "01:15".
            LevelTime -= Time.deltaTime;
            int min = (int)LevelTime / 60;
            int sec = (int)LevelTime % 60;
            Timer_txt.text = string.Format("{0:00}:{1:00}", min, sec);
            // In the last 15 seconds the text turns red and the countdown sound object is switched
            // on.
            if (LevelTime <= 15 && LevelTime > 0)
            {
                Timer_txt.color = Color.red;
                CoundDownSFX.SetActive(true);
            }

            else if(LevelTime<=0)
            {
               
                    GameManager.Instance.GameStatus = "Loose";
                    // Turning the timer off before calling LevelCheck makes the timeout branch run
                    // only once.
                    isTimerEnabled = false;
            		CoundDownSFX.SetActive(false);
                    GameManager.Instance.LevelCheck();
            }
    }
    ///---------------  On Level Complete / Failed  ----------------//
    public void OnLevelCheck()
    {
        // Failure is checked first, so "Loose" wins even at 0 objectives; with objectives still
        // left, such as 2 after one connection, nothing happens.
        if (GameManager.Instance.GameStatus == "Loose")
        {
            Background_SFX.SetActive (false);
            LevelFailedSFX.SetActive (true);
            StartCoroutine (OnLevelStatus (0.2f));
        }

        else if (GameManager.Instance.Objectives == 0)
        {
            Background_SFX.SetActive (false);
            LevelCompleteSFX.SetActive (true);
            StartCoroutine (OnLevelStatus (1f));
        }
    }

    System.Collections.IEnumerator OnLevelStatus(float time)
    {
        // WaitForSeconds uses scaled time, so if time is frozen the result panel waits until
        // timeScale returns above 0.
        yield return new WaitForSeconds (time);

        // The status is read again after the delay, so the value at that moment chooses the panel.
        if (GameManager.Instance.GameStatus == "Loose")
        {
            LevelFailed.SetActive(true);
        }

        else
        {
            UpdateLevel();
            // Finishing the last entry in Levels shows FinalComplete instead of LevelComplete.
            if (Current == Levels.Length)
                FinalComplete.SetActive(true);

            else
                LevelComplete.SetActive(true);
        }
        Time.timeScale = 0;
        ShowAds();
    }

    private void UpdateLevel()
    {
        // Only finishing the highest unlocked level raises it. With Level 3 and 5 levels,
        // finishing level 3 sets 4, replaying level 2 keeps 3, and finishing level 5 changes
        // nothing.
        if (Current == Preferences.Instance.Level && Current < Levels.Length)
        {
            Preferences.Instance.Level++;
        }
    }

    private void ShowAds()
    {
        // Ads are skipped once RemoveAds is no longer 0; SoomlaFoo sets it to 1 after a purchase.
        if(Preferences.Instance.RemoveAds==0)
        {
            ConsoliAds.Instance.ShowAd(2);
        }
    }

    //------------------------  Pause / Resume Game  -----------------//

    public void PauseGame()
    {
        if(Preferences.Instance.RemoveAds==0)
        {
            ConsoliAds.Instance.ShowAd(2);
        }
        Time.timeScale = 0;
        AudioListener.pause = true;
    }

    public void ResumeGame()
    {
        Time.timeScale = 1;
        AudioListener.pause = false;
    }

    ///-----------------  Options For Game Completed / Game Failed  ----------------//
    public void RetryLevel()
    {
        LoadingScreen.SetActive(true);
        // Reloads the scene that is loaded now, and its Start sets this level up again.
        Application.LoadLevel(Application.loadedLevel);
    }

    public void NextLevel()
    {
        Debug.Log(Levels.Length);
        // On the last level this does nothing; otherwise the incremented CurrentLevel is what the
        // next LevelManager.Start reads after scene 2 loads.
        if (Current != Levels.Length)
        {
            GameManager.Instance.CurrentLevel += 1;
            LoadingScreen.SetActive(true);
            Application.LoadLevel(2);
        }
    }

    public void MainMenu()
    {
        LoadingScreen.SetActive(true);
        Application.LoadLevel(0);
    }

    public void ExitGame()
    {
        Application.Quit();
    }
}
