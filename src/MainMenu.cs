/*
 * Drives the main menu scene: Start copies saved PlayerPrefs values into the UI (unlocked level
 * buttons, gold, auto-aim, sensitivity and music) and Update makes the Escape key step back
 * through the panels. UI buttons call TopPanel with a string key to switch between the map, shop
 * and setting panels, toggle music or auto-aim, open store pages, or load the next scene. The
 * level choice goes into the static fields CurrentLevel and CurrentEnemies through levelSelection
 * and TotalEnemies, so it stays set after the scene load. levelSelection needs Start to have
 * cached the first level button's sprite in SpriteTemp.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour {

    /// <summary>
    /// MainPanel
    /// </summary>
    public GameObject newGamPanel;
    /// <summary>
    /// MainPanel
    /// </summary>
    public GameObject LevelPanel;
    /// <summary>
    /// MainPanel
    /// </summary>
    public GameObject QuitPanel;
    /// <summary>
    /// MainPanel
    /// </summary>
    public static int CurrentLevel;
    /// <summary>
    ///  MainPanel 
    /// </summary>
    public static int CurrentMode;
    /// <summary>
    ///  MainPanel 
    /// </summary>
    public static int CurrentEnemies;
    /// <summary>
    ///  MainPanel 
    /// </summary>
    public GameObject MapPanel;

    /// <summary>
    /// TopPanel
    /// </summary>
    public GameObject shopPanel;
    /// <summary>
    /// TopPanel
    /// </summary>
    public GameObject SettingPanel;

    /// <summary>
    /// Shown just before the next scene is loaded by the play button.
    /// </summary>
    public GameObject loadingPanel;
    //Main Panel
    /// <summary>
    /// MainPanel
    /// </summary>
    public GameObject[] music;
    /// <summary>
    /// MainPanel
    /// </summary>
    public Sprite[] musicoN;
    /// <summary>
    /// MainPanel
    /// </summary>
    public Sprite[] musicoFF;
    /// <summary>
    /// MainPanel
    /// </summary>
    public static bool isMusic;

    /// <summary>
    /// MapPanel
    /// </summary>
    public Sprite[] levelSelect;
    /// <summary>
    /// MapPanel
    /// </summary>
    private Sprite SpriteTemp;

    /// <summary>
    /// ShopPanel
    /// </summary>
    public Sprite[] AutomAim;
    /// <summary>
    /// ShopPanel
    /// </summary>
    public Button AutoAimButton;

    /// <summary>
    /// SettingPanel
    /// </summary>
    public Slider sensitivity;

    /// <summary>
    /// ShopPanel
    /// </summary>
    public Text GoldText;

    // Use this for initialization
    void Start()
    {

        // Asks for the banner ad each time the menu starts; the play branch of TopPanel hides it
        // again before loading the game.
        AdsManager.Instance.ShowSmartBannerAtBottom();
        //level, up to the last button once the last level is complete
        for (int i = 0; i <= PlayerPrefs.GetInt("levels") && i < MapPanel.transform.GetChild(0).childCount; i++) { MapPanel.transform.GetChild(0).GetChild(i).GetComponent<Button>().interactable = true; }

        //set button
        GoldText.text = PlayerPrefs.GetInt("gold").ToString();

        // A stored autoaim of 0 shows sprite index 1 and any other value shows index 0; the
        // autoaim branch in TopPanel uses the same mapping.
        if (PlayerPrefs.GetInt("autoaim") == 0) { AutoAimButton.image.sprite = AutomAim[1]; }
        else { AutoAimButton.image.sprite = AutomAim[0]; }

        // Sets time back to normal speed on entering the menu, whatever value an earlier scene
        // left behind.
        Time.timeScale = 1f;

        //setting
        sensitivity.value = PlayerPrefs.GetFloat("sensitvity", 1f);

        // gamelevel 1 by default
        CurrentLevel = 1;

        // basic map sprite on flag
        SpriteTemp = MapPanel.transform.GetChild(0).GetChild(0).GetComponent<Button>().image.sprite;

        // music sprite check change
        if (PlayerPrefs.GetInt("music") == 0)
        {
            // The stored music flag is inverted: 0 means on, so when the key has never been set
            // audio plays. Both music button images get their on sprite and the global listener is
            // unpaused.
            music[0].GetComponent<Image>().sprite = musicoN[0];
            music[1].GetComponent<Image>().sprite = musicoN[1];
            AudioListener.pause = false;
            isMusic = true;
        }
        else
        {
            // Any nonzero value means muted; pausing AudioListener silences audio for the whole
            // scene, not just music.
            music[0].GetComponent<Image>().sprite = musicoFF[0];
            music[1].GetComponent<Image>().sprite = musicoFF[1];
            AudioListener.pause = true;
            isMusic = false;
        }

        // After a finished level the menu opens straight on the level panel with the map showing,
        // instead of the start panel.
        if (GamePlayDesign.isLevelComplete)
        {
            newGamPanel.SetActive(false);
            LevelPanel.SetActive(true);
            shopPanel.SetActive(false);
            MapPanel.SetActive(true);
        }
    }
    /// <summary>
    /// Update
    /// </summary>
    void Update()
    {
        // Escape steps back once: from the level panel to the start panel, from the start panel to
        // the quit prompt, and from the quit prompt back to the start panel. With none of these
        // active it only plays the click.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // The click sound is the second child of the object named AudioSource, found by name
            // on every press.
            GameObject.Find("AudioSource").transform.GetChild(1).GetComponent<AudioSource>().Play();

            if (LevelPanel.activeSelf)
            {
                LevelPanel.SetActive(false);
                MapPanel.SetActive(true);
                shopPanel.SetActive(false);
                newGamPanel.SetActive(true);
            }
            else if (newGamPanel.activeSelf)
            {
                newGamPanel.SetActive(false);
                QuitPanel.SetActive(true);
            }
            else if (QuitPanel.activeSelf)
            {
                QuitPanel.SetActive(false);
                newGamPanel.SetActive(true);
            }
        }
    }
    /// <summary>
    /// TopPanel
    /// </summary>
    /// <param name="BtnName"></param>
    public void TopPanel(string BtnName)
    {
        // Same click sound as in Update, played for every key including unknown ones.
        GameObject.Find("AudioSource").transform.GetChild(1).GetComponent<AudioSource>().Play();
        if (BtnName == "map")
        {
            MapPanel.SetActive(true);
            shopPanel.SetActive(false);
            SettingPanel.SetActive(false);
        }
        else if (BtnName == "shop")
        {
            MapPanel.SetActive(false);
            shopPanel.SetActive(true);
            SettingPanel.SetActive(false);
        }
        else if (BtnName == "setting")
        {
            MapPanel.SetActive(false);
            shopPanel.SetActive(false);
            SettingPanel.SetActive(true);
        }
        else if (BtnName == "play")
        {
            // Play works in two steps: if another tab is showing, the first press only brings back
            // the map, and a press while the map is active loads the game.
            if (!MapPanel.activeSelf)
            {
                MapPanel.SetActive(true);
                shopPanel.SetActive(false);
                SettingPanel.SetActive(false);
            }
            else
            {
                loadingPanel.SetActive(true);
                Time.timeScale = 1f;
                // Loads the scene whose build index follows this one, so the game scene must come
                // right after the menu in build order. The static level fields carry the choice
                // across the load.
                Application.LoadLevel(Application.loadedLevel + 1);
                AdsManager.Instance.HideBanner();
                AdsManager.Instance.ShowInterstitial();
            }
        }
        else if (BtnName == "MainMenuPlay")
        {
            // Moves from the start panel to the level panel and leaves whichever tab inside it is
            // shown unchanged.
            newGamPanel.SetActive(false);
            LevelPanel.SetActive(true);
        }
        else if (BtnName == "back")
        {
            // Repeats the Escape logic in Update, except that leaving the quit prompt also asks
            // for an interstitial ad.
            if (LevelPanel.activeSelf)
            {
                LevelPanel.SetActive(false);
                MapPanel.SetActive(true);
                shopPanel.SetActive(false);
                newGamPanel.SetActive(true);
            }
            else if (newGamPanel.activeSelf)
            {
                newGamPanel.SetActive(false);
                QuitPanel.SetActive(true);
            }
            else if (QuitPanel.activeSelf)
            {
                QuitPanel.SetActive(false);
                newGamPanel.SetActive(true);
                AdsManager.Instance.ShowInterstitial();
            }
        }
        else if (BtnName == "music")
        {
            // Flips the in-memory flag first, then writes the inverted stored value that Start
            // reads (0 for on, 1 for off).
            isMusic = !isMusic;
            if (isMusic)
            {
                music[0].GetComponent<Image>().sprite = musicoN[0];
                music[1].GetComponent<Image>().sprite = musicoN[1];
                PlayerPrefs.SetInt("music", 0);
                AudioListener.pause = false;
            }
            else
            {
                music[0].GetComponent<Image>().sprite = musicoFF[0];
                music[1].GetComponent<Image>().sprite = musicoFF[1];
                PlayerPrefs.SetInt("music", 1);
                AudioListener.pause = true;
            }
        }
        else if (BtnName == "rateus")
        {
            // The rating link and the two promoted app links open through the operating system's
            // URL handler.
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.game.rate");
        }
        else if (BtnName == "icon1")
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.game.first");
        }
        else if (BtnName == "icon2")
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.game.second");
        }
        else if (BtnName == "autoaim")
        {
            int autoAim;
            // Flips the stored flag. For example, 0 becomes 1 and the button then shows sprite
            // index 0, matching the mapping used in Start.
            if (PlayerPrefs.GetInt("autoaim") == 0) { autoAim = 1; } else { autoAim = 0; }
            PlayerPrefs.SetInt("autoaim", autoAim);
            if (autoAim == 0) { AutoAimButton.image.sprite = AutomAim[1]; }
            else { AutoAimButton.image.sprite = AutomAim[0]; }
        }
    }
    /// <summary>
    /// map Panel
    /// </summary>
    /// <param name="totalEnemies"></param>
    public void TotalEnemies(int totalEnemies)
    {
        // Kept in a static field so the enemy count chosen in the menu is still there after the
        // scene load.
        CurrentEnemies = totalEnemies;
    }

    /// <summary>
    /// mapPanel
    /// </summary>
    /// <param name="levelNum"></param>
    public void levelSelection(int levelNum)
    {
        // Gives the previously selected button its own sprite back before switching. On the first
        // call CurrentLevel is 1 and SpriteTemp holds button 0's sprite from Start, so nothing
        // visibly changes.
        MapPanel.transform.GetChild(0).GetChild(CurrentLevel - 1).GetComponent<Button>().image.sprite = SpriteTemp;

        CurrentLevel = levelNum;
        // Caches the chosen button's sprite, then swaps in its highlighted version. levelNum is
        // 1-based, so levelNum 3 uses child 2 and levelSelect[2].
        SpriteTemp = MapPanel.transform.GetChild(0).GetChild(CurrentLevel - 1).GetComponent<Button>().image.sprite;
        MapPanel.transform.GetChild(0).GetChild(CurrentLevel - 1).GetComponent<Button>().image.sprite = levelSelect[CurrentLevel - 1];
    }
    /// <summary>
    /// Topanel
    /// </summary>
    public void GoldUpdate()
    {
        // Reads gold from PlayerPrefs again so the label shows values saved after Start ran.
        GoldText.text = PlayerPrefs.GetInt("gold").ToString();
    }
    /// <summary>
    /// settingpanel
    /// </summary>
    public void sensitvityValueChanged()
    {
        // Saves under the same key that Start reads with a default of 1, so the slider position
        // carries over to later sessions.
        PlayerPrefs.SetFloat("sensitvity", sensitivity.value);
        print("tester: " + sensitivity.value);
    }
    /// <summary>
    /// Center quit panel
    /// </summary>
    public void QuiteFunc()
    {
        // Closes the application; in the Unity editor this call does nothing.
        Application.Quit();
    }
}
