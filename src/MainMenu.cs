/*
 * Main menu. Start forces "Sound" to 1 on the first visit of each run, then plays or stops
 * "BGSound" and loads the "on" or "off" sprite from Resources for Btn_Sound. Sound_On_Off flips
 * the stored value, AudioListener.volume, the music and the sprite together. Play shows the
 * loading object and loads "ModeSelection" after 3 seconds. More and RateUs forward to
 * AdController.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour
{
    #region Fields
    public enum DevName
    {
        cyvitia
    }
    public DevName accountName;
    public GameObject  loading;
    /// <summary>
    /// Static, so it resets only when the app restarts; a "Sound" value of 0 saved in an earlier
    /// run is replaced by 1 on the first menu visit.
    /// </summary>
    public static bool soundIsFirstTime = true;
   
    

    #endregion
    #region Builtin Functions
    void Start()
    {
        Time.timeScale = 1;
        if (soundIsFirstTime)
        {
            PlayerPrefs.SetInt("Sound", 1);
            soundIsFirstTime = false;
        }

        if (PlayerPrefs.GetInt("Sound") == 1)
        {
            GameObject.Find("BGSound").GetComponent<AudioSource>().Play();
            GameObject.Find("Btn_Sound").GetComponent<Image>().sprite = Resources.Load<Sprite>("on");
        }
        else
        {
            GameObject.Find("BGSound").GetComponent<AudioSource>().Stop();
            GameObject.Find("Btn_Sound").GetComponent<Image>().sprite = Resources.Load<Sprite>("off");
        }
    }
    #endregion
    #region Custom Functions
    public void Play()
    {
        StartCoroutine(LoadModeSelection());
    }
    /// <summary>
    /// Time is reset before waiting, because WaitForSeconds would never finish at a time scale of
    /// 0.
    /// </summary>
    IEnumerator LoadModeSelection()
    {
        Time.timeScale = 1;
        loading.SetActive(true);
        yield return new WaitForSeconds(3f);
        SceneManager.LoadScene("ModeSelection");
    }
    public void More()//联系客服或更多精彩
    {
        Debug.Log("联系客服或更多精彩");
        AdController.GetInstance.KeFuM();  
    }
    public void RateUs()//隐私政策条款
    {
        Debug.Log("隐私政策");
        AdController.GetInstance.YinSiM();
    }
    public void Quit()
    {
        Application.Quit();
    }
    /// <summary>
    /// Handles only the stored values 1 and 0; any other value leaves everything unchanged.
    /// </summary>
    public void Sound_On_Off()
    {
        if (PlayerPrefs.GetInt("Sound") == 1)
        {
            PlayerPrefs.SetInt("Sound", 0);
            AudioListener.volume = 0;
            GameObject.Find("BGSound").GetComponent<AudioSource>().Stop();
            GameObject.Find("Btn_Sound").GetComponent<Image>().sprite = Resources.Load<Sprite>("off");
        }
        else if (PlayerPrefs.GetInt("Sound") == 0)
        {
            PlayerPrefs.SetInt("Sound", 1);
            AudioListener.volume = 1;
            GameObject.Find("BGSound").GetComponent<AudioSource>().Play();
            GameObject.Find("Btn_Sound").GetComponent<Image>().sprite = Resources.Load<Sprite>("on");
        }
    }
    #endregion
    void Update()
    {
        
    }

    public void CrossPromo()
    {
        
    }

    
}
