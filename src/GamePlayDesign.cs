/*
 * Runs one level scene from the MainMenu statics. Awake places the player for CurrentLevel, and
 * Start shows the matching environment and level object and applies saved auto-aim and look
 * sensitivity from PlayerPrefs. Each frame, Update counts objects tagged enemy and calls
 * LevelComplete once none remain, guarded by isLevelOver. LevelFail and LevelComplete both pay
 * gold per kill through killsPaid and open their panel 2 seconds later by Invoke. UI buttons call
 * Buttons with a name string.
 */
using UnityEngine;
using UnityEngine.UI;

public class GamePlayDesign : MonoBehaviour {

	public GameObject LevelsToEnable;
	public GameObject Environments;
	public GameObject MousePad;
	public Slider slider;
	public GameObject PausePanel , LevelFailPanel , LevelCompletePanel;
	public GameObject[] HUD;
	public GameObject Knob;
	public GameObject Guns;
	public GameObject player , PlayerTransformationPosition;
	public Text enemiesTargetText;
	/// <summary>
	/// Starts as CurrentEnemies, but Update overwrites it each frame with the live count, so
	/// CurrentEnemies minus it gives kills.
	/// </summary>
	public int enemiesTarget;
	// The kills LevelFail has paid already, so a payout after a continue pays only the new ones.
	int killsPaid;
	public Text[] enemyKilledRewardText;
	public Text[] RewardText;
	public GameObject AutoAim;
	public Button AutoAimButton;
	public Sprite[] AutomAim;

	/// <summary>
	/// Static, so it outlives scene loads; Awake resets it and reward for that reason.
	/// </summary>
	public static bool isLevelComplete;
	bool isLevelOver;
	public static bool reward;
	public GameObject RewardPanel;

	public Text TimerText;
	float timer;

	public GameObject contButton , rewardButton;
	void Awake()
	{
		timer = 3.0f;
		reward = false;
		isLevelOver = false;
		// Levels count from 1, so level 1 uses child 0; this needs CurrentLevel of at least 1.
		player.transform.position = PlayerTransformationPosition.transform.GetChild (MainMenu.CurrentLevel - 1).transform.position;
		enemiesTarget = MainMenu.CurrentEnemies;
		enemiesTargetText.text = MainMenu.CurrentEnemies.ToString (); 
		isLevelComplete = false;
	}
	void Start () {
		// Until Resume saves the key, the slider defaults to 1, as the look sensitivity below.
		slider.value = PlayerPrefs.GetFloat ("sensitvity", 1f);

		// A missing key reads as 0, which means assisted targeting on and sprite 1. A value of 1
		// means off and sprite 0.
		if (PlayerPrefs.GetInt ("autoaim", 0) == 0) {
			AutoAim.GetComponent<vp_NGUICrosshair> ().AssistedTargeting = true;
		} else {
			
			AutoAim.GetComponent<vp_NGUICrosshair> ().AssistedTargeting = false;
		}
		if (PlayerPrefs.GetInt ("autoaim") == 0)
			AutoAimButton.image.sprite = AutomAim [1];
		else
			AutoAimButton.image.sprite = AutomAim [0];
		
		MousePad.GetComponent<vp_UITouchLook> ().RotationSensitivity.x = PlayerPrefs.GetFloat ("sensitvity", 1f);
		// Vertical look is half the horizontal, so a sensitivity of 1 gives 1 and 0.5.
		MousePad.GetComponent<vp_UITouchLook> ().RotationSensitivity.y = PlayerPrefs.GetFloat ("sensitvity", 1f) / 2f;
		if (MainMenu.isMusic) {
			AudioListener.pause = false;
		}
		else
			AudioListener.pause = true;
			// This runs whatever the music setting. Levels 1 to 5 use environment 0, 6 to 10 use
			// 1, and later ones use 2, so level 7 shows child 1.
			if (MainMenu.CurrentLevel <= 5) {
				Environments.transform.GetChild (0).gameObject.SetActive (true);
			} else if (MainMenu.CurrentLevel <= 10) {
				Environments.transform.GetChild (1).gameObject.SetActive (true);
			} else {
				Environments.transform.GetChild (2).gameObject.SetActive (true);
			}

		if (MainMenu.CurrentLevel > 0) {
			LevelsToEnable.transform.GetChild (MainMenu.CurrentLevel - 1).gameObject.SetActive (true);
		}
		
		player.SetActive (true);
		// The retry button reloads the scene without touching timeScale, so a reload from a paused
		// state needs the clock reset here.
		Time.timeScale = 1.0f;
		Knob.SetActive (true);
	}

	void Update () {
		GameObject[] _enemies = GameObject.FindGameObjectsWithTag ("enemy");
		enemiesTargetText.text = _enemies.Length.ToString();
		enemiesTarget = _enemies.Length;
		// A level that begins with no enemies completes on its first frame. After that, only
		// continue clears isLevelOver again.
		if (_enemies.Length <=0 && !isLevelOver) {
			isLevelOver = true;
			LevelComplete ();
		}
	}
	/// <summary>
	/// Dispatches on the button name, and names not listed do nothing. Lines after LoadLevel still
	/// run in the same call, so the home button's ad calls go through.
	/// </summary>
	public void Buttons(string BtnName)
	{
		if (BtnName == "retry") {
			Application.LoadLevel (Application.loadedLevel);
		} 
		else if (BtnName == "home") {
			Time.timeScale = 1.0f;
			Application.LoadLevel (1);
			AdsManager.Instance.ShowSmartBannerAtTop();
			AdsManager.Instance.ShowInterstitial();
		}
		else if (BtnName == "next") {

			Application.LoadLevel (1);
		} else if (BtnName == "autoaim") {
			// Flips the stored flag between 0 and 1, then applies the same mapping as Start.
			int autoAim = ((PlayerPrefs.GetInt ("autoaim") == 0) ? 1 : 0);
			PlayerPrefs.SetInt ("autoaim", autoAim);
			if (autoAim == 0)
				AutoAimButton.image.sprite = AutomAim [1];
			else
				AutoAimButton.image.sprite = AutomAim [0];
			
			if (PlayerPrefs.GetInt ("autoaim", 0) == 0) {
				AutoAim.GetComponent<vp_NGUICrosshair> ().AssistedTargeting = true;
			} else {
				AutoAim.GetComponent<vp_NGUICrosshair> ().AssistedTargeting = false;
			}
		} else if (BtnName == "close") {
			RewardPanel.SetActive (false);
		} else if (BtnName == "continue") {

			// Revives the player after a fail: refills the health slider to its max, restores the
			// HUD, hides the fail panel and picks a spawn point. It also clears isLevelOver so the
			// level can still complete.
			player.GetComponent<vp_NGUISimpleHUDMobile> ().enabled = true;

			isLevelOver = false;
			HUD [0].transform.GetChild (3).GetComponent<Slider> ().value = HUD [0].transform.GetChild (3).GetComponent<Slider> ().maxValue;
			HUD [0].SetActive (true);
			HUD [1].SetActive (true);
			HUD [0].transform.GetChild (1).gameObject.SetActive (false);
			LevelFailPanel.SetActive (false);
			player.GetComponent<vp_Respawner> ().PickSpawnPoint ();
			reward = false;
		} else if (BtnName == "chance") {
			
			// If reward is already set, the continue button shows at once. rewardFun checks again
			// 1.5 seconds later and opens RewardPanel if reward is still unset.
			if (reward) {
				rewardButton.SetActive (false);
				contButton.SetActive (true);
			}
			Invoke ("rewardFun" , 1.50f);
			
		}

	}
	public void rewardFun()
	{
			
		if (reward) {
			rewardButton.SetActive (false);
			contButton.SetActive (true);
		} else {
			RewardPanel.SetActive (true);
		}
			
		}
	public void Pause()
	{
		HUD [0].SetActive (false);
		HUD [1].SetActive (false);
		PausePanel.SetActive (true);
		AdsManager.Instance.ShowSmartBannerAtTop ();
		
		AdsManager.Instance.ShowUnityAdmobStartApp ();
		// A timeScale of 0 also holds Invoke and WaitForSeconds timers until Resume.
		Time.timeScale = 0.0f;
	}
	public void Resume()
	{
		HUD [0].SetActive (true);
		HUD [1].SetActive (true);
		Time.timeScale = 1.0f;
		// Saves the slider value so the next Start reads it, then applies it with the same
		// half-speed vertical rule.
		PlayerPrefs.SetFloat ("sensitvity", slider.value);

		MousePad.GetComponent<vp_UITouchLook> ().RotationSensitivity.x = PlayerPrefs.GetFloat ("sensitvity");
		MousePad.GetComponent<vp_UITouchLook> ().RotationSensitivity.y = PlayerPrefs.GetFloat ("sensitvity") / 2f;
		PausePanel.SetActive (false);
		AdsManager.Instance.HideBanner ();
	}
	public void LevelFail()
	{
		HUD [0].SetActive (false);
		HUD [1].SetActive (false);
		// Pays 10 gold per kill not paid yet, for example 8 of 10 enemies killed gives 80 gold.
		int gold = (MainMenu.CurrentEnemies - enemiesTarget - killsPaid) * 10; 
		// Take 10 enemies, with 8 kills already paid. On a second fail with one enemy left, kills
		// are 9, so gold is 10, while the text still shows 9 kills.
		killsPaid = MainMenu.CurrentEnemies - enemiesTarget;
		enemyKilledRewardText [0].text = (MainMenu.CurrentEnemies - enemiesTarget).ToString("F0");
		RewardText [0].text = gold.ToString();
		PlayerPrefs.SetInt ("gold", PlayerPrefs.GetInt ("gold") + gold);
		AdsManager.Instance.ShowSmartBannerAtTop ();
		AdsManager.Instance.ShowHeyzappUnityAndAdmob ();

		Invoke ("fail" , 2f);
	}
	void fail()
	{
		LevelFailPanel.SetActive (true);
		// From here on, Update can't start LevelComplete behind the fail panel.
		if (!isLevelOver) {
			isLevelOver = true;
		}
	}
	public void LevelComplete()
	{
		HUD [0].SetActive (false);
		HUD [1].SetActive (false);

		isLevelComplete = true;
		// levels keeps the highest completed level and is only raised: a stored 3 becomes 5 on
		// level 5 and stays 3 on level 2.
		if (PlayerPrefs.GetInt ("levels") <= MainMenu.CurrentLevel) {
			PlayerPrefs.SetInt ("levels", MainMenu.CurrentLevel);
		}
		// When Update calls this, enemiesTarget is 0, so with 10 enemies and 8 already paid at a
		// fail, this pays 20.
		int gold = (MainMenu.CurrentEnemies - enemiesTarget - killsPaid) * 10; 
		enemyKilledRewardText [1].text = (MainMenu.CurrentEnemies - enemiesTarget).ToString("F0");
		RewardText [1].text = gold.ToString();
		PlayerPrefs.SetInt ("gold", PlayerPrefs.GetInt ("gold") + gold);
		AdsManager.Instance.ShowSmartBannerAtTop ();
		AdsManager.Instance.ShowUnityAdmobStartApp ();
		Invoke ("complete" , 2f);
	
	}

	void complete()
	{
		LevelCompletePanel.SetActive (true);
	}
	public void showhyzapabbasi()
	{

	}
	/// <summary>
	/// Each index from 1 to 12 opens its own store page through Application.OpenURL, and any other
	/// index does nothing.
	/// </summary>
	public void CompanyAddsFunc(int index)
	{
		if (index == 1) {
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.rentatra.CounterTerrorist.strike");
		}
		if (index == 2) {
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.Gunship.helicoptor.attack.chopers.commando.base");
		}
		if (index == 3) {
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.gg.classic.car.parking.ccp");
		}
		if (index == 4) {
			Application.OpenURL("https://play.google.com/store/apps/details?id=om.renrarel.parado.parking.racing.play.apps");
		}
		if (index == 5) {
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.gg.ambulance.rescue.patient.simulator");
		}
		if (index == 6) {
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.killer.deadzombie.shooter.g6.game");
		}
		if (index == 7) {
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.dinosaurs.jurasic.hunter");
		}
		if (index == 8) {
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.offroad.jeep.climb");
		}
		if (index == 9) {

			Application.OpenURL("https://play.google.com/store/apps/details?id=com.rentatra.traffic.highway.rider2018");
		}
		if (index == 10) {
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.dinosaurs.hunter.survival.jurassic");
		}
		if (index == 11) {
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.Gunship.helicoptor.attack.chopers.commando.base");
		}
		if (index == 12) {
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.gg.army.gunship.helicopter");

		}
	}
}
