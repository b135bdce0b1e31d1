/*
 * Component that reads the stored "voo" integer on Start and checks it for 0 or 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class voo : MonoBehaviour
{
    void Start()
    {
        if (PlayerPrefs.GetInt("voo") == 0)
        {
        }
        else if (PlayerPrefs.GetInt("voo") == 1)
        {
        }
        
    }

    void Update()
    {

    }
}
