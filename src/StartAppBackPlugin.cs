/*
 * Loads a StartApp ad at start; on Escape release, quits unless StartApp's back handler returns
 * true.
 */
using UnityEngine;
using StartApp;

public class StartAppBackPlugin : MonoBehaviour
{
    void Start()
    {
        StartAppWrapper.loadAd();
    }

    void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            if (!StartAppWrapper.onBackPressed(gameObject.name))
            {
                exit();
            }
        }
    }

    void exit()
    {
        Application.Quit();
    }
}
