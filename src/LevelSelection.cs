/*
 * Drives the level-select screen. Start resets time, stops the music if "Sound" is 0, requests an
 * interstitial and runs Set_Scene to set each level button from its stored lock flag. levelToLoad
 * stores the chosen number in GameManager.Instance.selected_Level and loads the single "Level1"
 * scene after a 3-second loading screen; Gameplay then picks that level's content from the number.
 * Back returns to "ModeSelection" the same way.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelSelection : MonoBehaviour {

    /// <summary>
    /// Only records the last chosen level; the scene itself reads
    /// GameManager.Instance.selected_Level.
    /// </summary>
    public int numLevel;
    public GameObject  loading;
    GameObject lockImage;
    void Start()
    {
        Time.timeScale = 1;
        StartCoroutine(Set_Scene());
        if (PlayerPrefs.GetInt("Sound") == 0)
        {          
            GameObject.Find("BGSound").GetComponent<AudioSource>().Stop();
        }
        Debug.Log("开始调用插屏"); 
        AdController.instance.ChaPing();//层序单面插屏
    }
    /// <summary>
    /// Level numbers are 1-based, matching Gameplay's checks.
    /// </summary>
    public void levelToLoad(int level)
    {
        numLevel = level;
        GameManager.Instance.selected_Level = level;
        Debug.Log(GameManager.Instance.selected_Level);
        StartCoroutine(LoadGamePlay());
    }
    public void Back()
    {
        StartCoroutine(LoadModeSelection());
    }
    /// <summary>
    /// Each "levelN" flag defaults to true, meaning locked, until Gameplay.Win writes false. Level
    /// N is button child N - 1, and child 0 is never changed here. The first pass disables the
    /// locked buttons and the second enables the unlocked ones; both read the same value, so a
    /// button gets exactly one outcome. For example, if only "level2" is false, child 1 is enabled
    /// and children 2 to 9 are disabled.
    /// </summary>
    IEnumerator Set_Scene()
    {
        yield return new WaitForSeconds(0f);
        if (PlayerPrefsXY.GetBool("level2", true))
        {
            GameObject.Find("Levels").transform.GetChild(1).GetComponent<Button>().interactable = false;
        }
        if (PlayerPrefsXY.GetBool("level3", true))
        {
            GameObject.Find("Levels").transform.GetChild(2).GetComponent<Button>().interactable = false;
        }
        if (PlayerPrefsXY.GetBool("level4", true))
        {
            GameObject.Find("Levels").transform.GetChild(3).GetComponent<Button>().interactable = false;
        }
        if (PlayerPrefsXY.GetBool("level5", true))
        {
            GameObject.Find("Levels").transform.GetChild(4).GetComponent<Button>().interactable = false;
        }
        if (PlayerPrefsXY.GetBool("level6", true))
        {
            GameObject.Find("Levels").transform.GetChild(5).GetComponent<Button>().interactable = false;
        }
        if (PlayerPrefsXY.GetBool("level7", true))
        {
            GameObject.Find("Levels").transform.GetChild(6).GetComponent<Button>().interactable = false;
        }
        if (PlayerPrefsXY.GetBool("level8", true))
        {
            GameObject.Find("Levels").transform.GetChild(7).GetComponent<Button>().interactable = false;
        }
        if (PlayerPrefsXY.GetBool("level9", true))
        {
            GameObject.Find("Levels").transform.GetChild(8).GetComponent<Button>().interactable = false;
        }
        if (PlayerPrefsXY.GetBool("level10", true))
        {
            GameObject.Find("Levels").transform.GetChild(9).GetComponent<Button>().interactable = false;
        }

        if (!PlayerPrefsXY.GetBool("level2", true))
        {
            lockCheck(2);
            GameObject.Find("Levels").transform.GetChild(1).GetComponent<Button>().interactable = true;
        }
        if (!PlayerPrefsXY.GetBool("level3", true))
        {
            lockCheck(3);
            GameObject.Find("Levels").transform.GetChild(2).GetComponent<Button>().interactable = true;
        }
        if (!PlayerPrefsXY.GetBool("level4", true))
        {
            lockCheck(4);
            GameObject.Find("Levels").transform.GetChild(3).GetComponent<Button>().interactable = true;
        }
        if (!PlayerPrefsXY.GetBool("level5", true))
        {
            lockCheck(5);
            GameObject.Find("Levels").transform.GetChild(4).GetComponent<Button>().interactable = true;
        }
        if (!PlayerPrefsXY.GetBool("level6", true))
        {
            lockCheck(6);
            GameObject.Find("Levels").transform.GetChild(5).GetComponent<Button>().interactable = true;
        }
        if (!PlayerPrefsXY.GetBool("level7", true))
        {
            lockCheck(7);
            GameObject.Find("Levels").transform.GetChild(6).GetComponent<Button>().interactable = true;
        }
        if (!PlayerPrefsXY.GetBool("level8", true))
        {
            lockCheck(8);
            GameObject.Find("Levels").transform.GetChild(7).GetComponent<Button>().interactable = true;
        }
        if (!PlayerPrefsXY.GetBool("level9", true))
        {
            lockCheck(9);
            GameObject.Find("Levels").transform.GetChild(8).GetComponent<Button>().interactable = true;
        }
        if (!PlayerPrefsXY.GetBool("level10", true))
        {
            lockCheck(10);
            GameObject.Find("Levels").transform.GetChild(9).GetComponent<Button>().interactable = true;
        }

        yield return new WaitForSeconds(0.3f);
    }

    /// <summary>
    /// Called with the number of each unlocked level; its empty body changes nothing.
    /// </summary>
    public void lockCheck(int i)
    {
    }

    /// <summary>
    /// Relies on Start having set the time scale to 1, because WaitForSeconds counts scaled time.
    /// </summary>
    IEnumerator LoadGamePlay()
    {
        loading.SetActive(true);
        yield return new WaitForSeconds(3f);
        SceneManager.LoadScene("Level1");
    }
    /// <summary>
    /// Time is reset before waiting, because a scaled wait would never finish at a time scale of 0.
    /// </summary>
    IEnumerator LoadModeSelection()
    {
        Time.timeScale = 1;
        loading.SetActive(true);
        yield return new WaitForSeconds(3f);
        SceneManager.LoadScene("ModeSelection");
    }
}
