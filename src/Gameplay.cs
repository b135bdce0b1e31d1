/*
 * Runs one gameplay scene for whichever level GameManager.Instance.selected_Level holds. Awake
 * spawns the environment and that level's prefab, shows the matching child of the information
 * canvas, and moves the player onto the "PlayerPosition" marker. Start applies the sound setting,
 * shows the objective for levels without an intro, caches scene objects by name and starts the
 * intro coroutine for levels 4, 6, 8 and 9. Update then polls the "Enemies" parent each frame and
 * runs that level's ending once it has no children. Win, Lose and Pause freeze play by setting
 * Time.timeScale to 0, and Resume and InformationPanelOkBtn set it back to 1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Gameplay : MonoBehaviour
{
    #region Fields
    public GameObject PausePanel, LevelSucessPanel, LevelFailedPanel, ObjectivePanel;
    /// <summary>
    /// Defaults to true and is hidden in the Inspector, so the environment prefab is spawned unless
    /// other code clears this before Awake.
    /// </summary>
    [HideInInspector]
    public bool environmentInstantiate = true;
    public GameObject environment, player;
    /// <summary>
    /// Filled by name lookups in Start and null before then; Update and the coroutines dereference
    /// them, so a missing scene object throws there.
    /// </summary>
    GameObject enemies, ui, minimap, items,levelCamera;
    /// <summary>
    /// One-shot guard: once the enemies are gone, Update keeps seeing an empty parent every frame,
    /// and this keeps the ending for levels 3 to 6 from restarting.
    /// </summary>
    bool itemCollected;
    /// <summary>
    /// Static, so it outlives this component and scene loads; Start resets it to false and
    /// ObjectivePanelOkBtn sets it to true.
    /// </summary>
    public static bool timer;
    public static int adsCounter = 0;
    /// <summary>
    /// Indexed by level minus one, so level 10 needs at least ten entries.
    /// </summary>
    public GameObject[] levelToInstantiate;
    public GameObject levelInformationCanvas;
    Transform playerPosition;
    Text objectiveText;
    #endregion
    #region Builtin Functions
    void Awake()
    {
        if (environmentInstantiate)
        {
            Instantiate(environment);
        }
        // Level n spawns levelToInstantiate[n - 1] and shows information child n - 1; for example,
        // level 3 uses index 2. A level outside 1 to 10 spawns no prefab and shows no child.
        if (GameManager.Instance.selected_Level == 1)
        {
            Instantiate(levelToInstantiate[0]);
            levelInformationCanvas.transform.GetChild(0).gameObject.SetActive(true);
        }
        else if (GameManager.Instance.selected_Level == 2)
        {
            Instantiate(levelToInstantiate[1]);
            levelInformationCanvas.transform.GetChild(1).gameObject.SetActive(true);
        }
        else if (GameManager.Instance.selected_Level == 3)
        {
            Instantiate(levelToInstantiate[2]);
            levelInformationCanvas.transform.GetChild(2).gameObject.SetActive(true);
        }
        else if (GameManager.Instance.selected_Level == 4)
        {
            Instantiate(levelToInstantiate[3]);
            levelInformationCanvas.transform.GetChild(3).gameObject.SetActive(true);
        }
        else if (GameManager.Instance.selected_Level == 5)
        {
            Instantiate(levelToInstantiate[4]);
            levelInformationCanvas.transform.GetChild(4).gameObject.SetActive(true);
        }
        else if (GameManager.Instance.selected_Level == 6)
        {
            Instantiate(levelToInstantiate[5]);
            levelInformationCanvas.transform.GetChild(5).gameObject.SetActive(true);
        }
        else if (GameManager.Instance.selected_Level == 7)
        {
            Instantiate(levelToInstantiate[6]);
            levelInformationCanvas.transform.GetChild(6).gameObject.SetActive(true);
        }
        else if (GameManager.Instance.selected_Level == 8)
        {
            Instantiate(levelToInstantiate[7]);
            levelInformationCanvas.transform.GetChild(7).gameObject.SetActive(true);
        }
        else if (GameManager.Instance.selected_Level == 9)
        {
            Instantiate(levelToInstantiate[8]);
            levelInformationCanvas.transform.GetChild(8).gameObject.SetActive(true);
        }
        else if (GameManager.Instance.selected_Level == 10)
        {
            Instantiate(levelToInstantiate[9]);
            levelInformationCanvas.transform.GetChild(9).gameObject.SetActive(true);
        }
        

        // Searched after the level prefab has been spawned, so the marker may come from that
        // prefab; without it, this line throws.
        playerPosition = GameObject.Find("PlayerPosition").transform;
        player.transform.position = playerPosition.transform.position;
    }
    void Start()
    {
        // PlayerPrefs.GetInt returns 0 for a missing key, so a "Sound" value that was never saved
        // also mutes the scene.
        if (PlayerPrefs.GetInt("Sound") == 0)
        {
            AudioListener.volume = 0;
            GameObject.Find("BGSound").GetComponent<AudioSource>().enabled = false;
        }
        // Cleared here because the static value would otherwise carry over from the previous
        // level.
        timer = false;
        // Levels 4, 6, 8 and 9 skip the objective panel and the time-scale reset; their intro
        // coroutines below take over.
        if (GameManager.Instance.selected_Level != 4 && GameManager.Instance.selected_Level != 6 && GameManager.Instance.selected_Level != 8 && GameManager.Instance.selected_Level != 9)
        {
            Time.timeScale = 1;
            ObjectivePanel.SetActive(true);
            ObjectiveText();
        }
        
        enemies = GameObject.Find("Enemies");
        items = GameObject.Find("Items");
        levelCamera = GameObject.Find("LevelCamera");
        ui = GameObject.Find("UI");
        minimap = GameObject.Find("MiniMapCanvas");
        if (GameManager.Instance.selected_Level == 4)
        {
            StartCoroutine(level4());
        }
        if (GameManager.Instance.selected_Level == 6)
        {
            StartCoroutine(level6());
        }
        if (GameManager.Instance.selected_Level == 8)
        {
            StartCoroutine(level8());
        }
        if (GameManager.Instance.selected_Level == 9)
        {
            StartCoroutine(level9());
        }
    }
    void Update()
    {
        // childCount includes inactive children, so enemies that an intro keeps hidden still stop
        // this from firing early.
        if (enemies.transform.childCount <= 0)
        {
            // These branches have no itemCollected guard, so a new delayed Win is queued on every
            // frame the count stays at zero.
            if (GameManager.Instance.selected_Level == 1 || GameManager.Instance.selected_Level == 2)
            {
                Invoke("Win", 2);
            }
            // Levels 3 and 5 do not call Win here; levelCameraOnOff reveals the item and ends on
            // the information panel with time frozen.
            if (GameManager.Instance.selected_Level == 3)
            {
                if (!itemCollected)
                {
                    StartCoroutine(levelCameraOnOff());
                    itemCollected = true;
                }
            }
            if (GameManager.Instance.selected_Level == 4)
            {
                if (!itemCollected)
                {
                    GameObject.Find("Girl").GetComponent<Animator>().Play("RunningDanceLoop");
                    levelCamera.transform.GetChild(0).gameObject.SetActive(true);
                    Invoke("Win", 4);
                    itemCollected = true;
                }
            }
            if (GameManager.Instance.selected_Level == 5)
            {
                if (!itemCollected)
                {
                    StartCoroutine(levelCameraOnOff());
                    itemCollected = true;
                }
            }
            if (GameManager.Instance.selected_Level == 6)
            {
                if (!itemCollected)
                {
                    ScreenGUIOff();
                    levelCamera.transform.GetChild(0).gameObject.SetActive(true);
                    GameObject.Find("Companion").GetComponent<Animator>().Play("CheerJump");
                    Invoke("Win", 5);
                    itemCollected = true;
                }
            }
            if (GameManager.Instance.selected_Level == 7 || GameManager.Instance.selected_Level == 8 || GameManager.Instance.selected_Level == 9 || GameManager.Instance.selected_Level == 10)
            {
                Invoke("Win", 2);
            }
        }
    }
    #endregion
    #region Custum Functions
    /// <summary>
    /// Writing false for "level" + (n + 1) is what LevelSelection reads as unlocked. For example,
    /// finishing level 3 clears "level4", so its button becomes interactable; level 10 writes
    /// "level11", which LevelSelection never reads.
    /// </summary>
    public void Win()
    {
        Debug.Log("YouWin");
        PlayerPrefsXY.SetBool("level" + (GameManager.Instance.selected_Level+1), false);
        Time.timeScale = 0;
        LevelSucessPanel.SetActive(true);
        AdController.GetInstance.OnPanelCha();
    }
    /// <summary>
    /// Freezes time and shows the failure panel; leaving that panel depends on a later call that
    /// resets Time.timeScale.
    /// </summary>
    public void Lose()
    {
        Time.timeScale = 0;
        LevelFailedPanel.SetActive(true);
        AdController.GetInstance.OnPanelCha();
    }
    public void Pause()
    {
        Time.timeScale = 0;
        PausePanel.SetActive(true);
        AdController.GetInstance.OnPanelCha();
    }
    /// <summary>
    /// Sets the time scale back to 1, undoing Pause.
    /// </summary>
    public void Resume()
    {
        Time.timeScale = 1;
        PausePanel.SetActive(false);
    }
    /// <summary>
    /// Resets the time scale before loading, because a frozen scale would otherwise carry into the
    /// next scene.
    /// </summary>
    public void LevelSelection()
    {
        Time.timeScale = 1;
        SceneManager.LoadScene("LevelSelection");
    }
    /// <summary>
    /// Leaves Time.timeScale as it is; MainMenu.Start sets it back to 1 itself.
    /// </summary>
    public void Menu()
    {
        SceneManager.LoadScene("MainMenu");
    }
    #region Objectives
    /// <summary>
    /// Looks up "ObjectiveText" on every call and clears it first, so an unknown level shows empty
    /// text. Start skips this call for levels 4, 6, 8 and 9, so their texts appear only if
    /// something else calls this public method.
    /// </summary>
    public void ObjectiveText()
    {
        #region Text Fields
        objectiveText = GameObject.Find("ObjectiveText").GetComponent<Text>();
        objectiveText.text = string.Empty;

        if (GameManager.Instance.selected_Level == 1)
        {
            objectiveText.text = "你刚到这个城市，去你的邻居那里收集关于这个地方的信息";
        }
        else if (GameManager.Instance.selected_Level == 2)
        {
            objectiveText.text = "找到并打败暴徒";
        }
        else if (GameManager.Instance.selected_Level == 3)
        {
            objectiveText.text = " 你的手提箱被歹徒偷走了，在路上与歹徒搏斗找到手提箱";
        }
        else if (GameManager.Instance.selected_Level == 4)
        {
            objectiveText.text = "  ";
        }
        else if (GameManager.Instance.selected_Level == 5)
        {
            objectiveText.text = "找到歹徒并打败他";
        }
        else if (GameManager.Instance.selected_Level == 6)
        {
            objectiveText.text = string.Empty;
        }
        else if (GameManager.Instance.selected_Level == 7)
        {
            objectiveText.text = "你的朋友欠你的，他会和你一起消灭暴徒";
        }
        else if (GameManager.Instance.selected_Level == 8)
        {
            // The line breaks and tabs lay this text out by hand inside the text box.
            objectiveText.text = "他们正计划接管\n这个城市, 去房子里及时\n打败他们在他们制定计划\n\t\t\t\t\t\t\t之前";
        }
        else if (GameManager.Instance.selected_Level == 9)
        {
            objectiveText.text = "所有的暴徒都收到了警告\n你现在麻烦大了，把他们全都打败";
        }
        else if (GameManager.Instance.selected_Level == 10)
        {
            objectiveText.text = "打败所有的人，你就是城镇之王";
        }
        #endregion
    }
    /// <summary>
    /// Hides the objective panel and sets the static timer flag to true.
    /// </summary>
    public void ObjectivePanelOkBtn()
    {
        ObjectivePanel.SetActive(false);
        timer = true;
    }
    /// <summary>
    /// Closes the panel that the intro coroutines open, turns the HUD canvases back on and resumes
    /// time that those coroutines froze.
    /// </summary>
    public void InformationPanelOkBtn()
    {
        GameObject.Find("Information").transform.GetChild(0).gameObject.SetActive(false);
        ScreenGUIOn();
        Time.timeScale = 1;
    }
    #endregion
    #region Level
    /// <summary>
    /// WaitForSeconds uses scaled time, so the 6-second shot runs before the freeze at the end. The
    /// HUD stays hidden until InformationPanelOkBtn turns it back on.
    /// </summary>
    IEnumerator levelCameraOnOff()
    {
        ScreenGUIOff();
        items.transform.GetChild(0).gameObject.SetActive(true);
        levelCamera.transform.GetChild(0).gameObject.SetActive(true);
        yield return new WaitForSeconds(6f);
        levelCamera.transform.GetChild(0).gameObject.SetActive(false);
        GameObject.Find("Information").transform.GetChild(0).gameObject.SetActive(true);
        Time.timeScale = 0;
    }
    /// <summary>
    /// Plays a 4-second camera intro, removes "Public", then freezes on the information panel.
    /// Activating enemies is immediate, so the loop still runs in the frame when time is set to 0.
    /// </summary>
    IEnumerator level4()
    {
        ScreenGUIOff();
        levelCamera.transform.GetChild(0).gameObject.SetActive(true);
        yield return new WaitForSeconds(4f);
        levelCamera.transform.GetChild(0).gameObject.SetActive(false);
        Destroy(GameObject.Find("Public"));
        GameObject.Find("Information").transform.GetChild(0).gameObject.SetActive(true);
        Time.timeScale = 0;
        for (int i = 0; i < enemies.transform.childCount; i++)
        {
            enemies.transform.GetChild(i).gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// Same sequence as level4 but with a 3-second shot.
    /// </summary>
    IEnumerator level6()
    {
        ScreenGUIOff();
        levelCamera.transform.GetChild(0).gameObject.SetActive(true);
        yield return new WaitForSeconds(3f);
        levelCamera.transform.GetChild(0).gameObject.SetActive(false);
        Destroy(GameObject.Find("Public"));
        GameObject.Find("Information").transform.GetChild(0).gameObject.SetActive(true);
        Time.timeScale = 0;
        for (int i = 0; i < enemies.transform.childCount; i++)
        {
            enemies.transform.GetChild(i).gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// A 7-second sequence: 2 s of camera, then all items are shown and "Public" plays two
    /// animations for 3 s and 2 s. Unlike level4, it leaves "Public" in place and does not activate
    /// enemies.
    /// </summary>
    IEnumerator level8()
    {
        ScreenGUIOff();
        levelCamera.transform.GetChild(0).gameObject.SetActive(true);
        yield return new WaitForSeconds(2f);
        for (int i = 0; i < items.transform.childCount; i++)
        {
            items.transform.GetChild(i).gameObject.SetActive(true);
        }
        GameObject.Find("Public").GetComponent<Animator>().Play("WalkInjuredRoot");
        yield return new WaitForSeconds(3f);
        GameObject.Find("Public").GetComponent<Animator>().Play("ZombieDie");
        yield return new WaitForSeconds(2f);
        levelCamera.transform.GetChild(0).gameObject.SetActive(false);
        GameObject.Find("Information").transform.GetChild(0).gameObject.SetActive(true);
        Time.timeScale = 0;
    }
    /// <summary>
    /// A 3.2-second camera shot followed by the same freeze and enemy activation as level4, without
    /// destroying "Public".
    /// </summary>
    IEnumerator level9()
    {
        ScreenGUIOff();
        levelCamera.transform.GetChild(0).gameObject.SetActive(true);
        yield return new WaitForSeconds(3.2f);
        levelCamera.transform.GetChild(0).gameObject.SetActive(false);
        GameObject.Find("Information").transform.GetChild(0).gameObject.SetActive(true);
        Time.timeScale = 0;
        for (int i = 0; i < enemies.transform.childCount; i++)
        {
            enemies.transform.GetChild(i).gameObject.SetActive(true);
        }
    }
    #endregion
    /// <summary>
    /// Disables only the Canvas components, so the HUD objects and their scripts keep running. ui
    /// and minimap must already be cached by Start.
    /// </summary>
    void ScreenGUIOff()
    {
        ui.GetComponent<Canvas>().enabled = false;
        minimap.GetComponent<Canvas>().enabled = false;
    }
    void ScreenGUIOn()
    {
        ui.GetComponent<Canvas>().enabled = true;
        minimap.GetComponent<Canvas>().enabled = true;
    }
    #endregion
}
