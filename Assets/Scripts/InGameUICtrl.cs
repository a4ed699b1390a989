/*
 * Runs the in-game overlay: the result backdrop with its defeat, victory and pause panels, plus
 * the settings, quit, stage-preview and ending popups. Awake caches the panels by hierarchy path
 * and closes the result panels, and Start hides the popups. OnVictory freezes time, reports
 * progress when signed in and shows either the victory panel or the ending. NextStagePOP advances
 * the static StageMgr.stageNum, and PlayNext, PlayAgain and a finished rewarded ad load "scLoding"
 * with whatever stage that field holds. OnDefeated schedules a return to Main after five seconds,
 * which AdsInToGame cancels before offering the ad.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

public class InGameUICtrl : MonoBehaviour {
    public bool bgmSound = true;
    public bool effSound = true;

	/// <summary>
	/// Set by the first instance to wake; any later instance destroys its own GameObject.
	/// </summary>
	public static InGameUICtrl instance = null;

    private Transform tr;

    private Image resultImage;
    private GameObject pnlDefeated;
    private GameObject pnlVictory;
    private GameObject pnlPuase;
    private GameObject pnlSetting;
    private GameObject pnlQuit;

    private StageMgr stageMgr;

	[SerializeField] private AudioClip OnPopUpSound;
	[SerializeField] private AudioClip victorySound;
	[SerializeField] private AudioClip defeatedSound;

    public bool adsState;
    public PlayerCtrl pc;
	public GameAdsState gas;
    public AudioSource uiAudio;
    public AudioClip btnSound;
	public GameObject defeatCaution;
    public Transform stagePopup;
    public Transform endingPopup;

	private void Awake () {
		if (instance == null) {
			instance = this;
		}else if (instance != this) {
			Destroy (this.gameObject);
		}
		pc = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerCtrl>();
		tr = GetComponent<Transform>();
        stageMgr = GameObject.Find("StageMgr").GetComponent<StageMgr>();
		// The Result image is the shared backdrop, so it is enabled whenever one of its child
		// panels is shown.
		resultImage = tr.FindChild("Result").GetComponent<Image>();
		// Panels are located by name relative to this object, and FindChild returns null for a
		// missing name, so renaming one in the hierarchy makes these lines throw a
		// NullReferenceException.
		pnlDefeated = tr.FindChild("Result").FindChild("Pnl_Defeated").gameObject;
		pnlVictory = tr.FindChild("Result").FindChild("Pnl_Victory").gameObject;
		pnlPuase = tr.FindChild("Result").FindChild("Pnl_Puase").gameObject;
		pnlSetting = tr.FindChild("Result").FindChild("Pnl_Settings").gameObject;
		pnlQuit = tr.FindChild ("Pnl_QUIT").gameObject;
		stagePopup = tr.FindChild("Pnl_POP");

        uiAudio = gameObject.GetComponent<AudioSource>();
		// Resetting timeScale to 1 here keeps a scene loaded after a pause or victory from
		// starting frozen; the settings and quit panels are not touched.
		ClosePnl();
    }

    private void Start() {
        // GameAds is looked up only to receive the adsState flag in HandleShowResult.
        gas = GameObject.Find("GameAds").GetComponent<GameAdsState>();
		stagePopup.gameObject.SetActive(false);
		pnlQuit.SetActive (false);
    }

	private void Update () {
		// Escape only opens the quit confirmation and does not change timeScale.
		if (Input.GetKeyDown(KeyCode.Escape)) {
			pnlQuit.SetActive (true);
		}
	}

    public void OnVictory() {
		SoundMgr.instance.PlayBGM (victorySound);
        // With timeScale at 0, scaled-time timers and animations stop until a button handler
        // resets it.
        Time.timeScale = 0f;
		resultImage.enabled = true;
		pnlDefeated.SetActive(false);
		// The score overwrites TotalScore and is not added to it; stage index 3 gives 100 + 20 × 3
		// = 160, and the range runs from 100 at index 0 to 280 at index 9.
		AchievementMgr.GetInstance.TotalScore = 100 + (20 * StageMgr.stageNum);

		// Achievements and the leaderboard are reported only when signed in, and every callback
		// ignores its success flag.
		if (GPGSMgr.GetInstance.bLogin)
		{
			Debug.Log("logged in!");
			// Stage indexes 0 to 9 each map to one achievement reported at 100 percent; any other
			// value reports none.
			switch (StageMgr.stageNum)
			{
				case 0:
					Social.ReportProgress("ACHIEVEMENT_ID_STAGE_01", 100.0f, (bool success) =>
					{
							// handle success or failure
					});
					Debug.Log("first stage");
					break;
				case 1:
					Social.ReportProgress("ACHIEVEMENT_ID_STAGE_02", 100.0f, (bool success) =>
					{
							// handle success or failure
					});
					break;
				case 2:
					Social.ReportProgress("ACHIEVEMENT_ID_STAGE_03", 100.0f, (bool success) =>
					{
							// handle success or failure
					});
					break;
				case 3:
					Social.ReportProgress("ACHIEVEMENT_ID_STAGE_04", 100.0f, (bool success) =>
					{
							// handle success or failure
					});
					break;
				case 4:
					Social.ReportProgress("ACHIEVEMENT_ID_STAGE_05", 100.0f, (bool success) =>
					{
							// handle success or failure
					});
					break;
				case 5:
					Social.ReportProgress("ACHIEVEMENT_ID_STAGE_06", 100.0f, (bool success) =>
					{
							// handle success or failure
					});
					break;
				case 6:
					Social.ReportProgress("ACHIEVEMENT_ID_STAGE_07", 100.0f, (bool success) =>
					{
							// handle success or failure
					});
					break;
				case 7:
					Social.ReportProgress("ACHIEVEMENT_ID_STAGE_08", 100.0f, (bool success) =>
					{
							// handle success or failure
					});
					break;
				case 8:
					Social.ReportProgress("ACHIEVEMENT_ID_STAGE_09", 100.0f, (bool success) =>
					{
							// handle success or failure
					});
					break;
				case 9:
					Social.ReportProgress("ACHIEVEMENT_ID_STAGE_10", 100.0f, (bool success) =>
					{
							// handle success or failure
					});
					break;
				default:
					break;
			}
			
			// Post Stage Score
			Social.ReportScore(AchievementMgr.GetInstance.TotalScore, "LEADERBOARD_ID", (bool success) =>
			{
                	// handle success or failure
			});
		}
		// LastClearedStage is one-based, so clearing stage index 4 stores 5.
		AchievementMgr.GetInstance.LastClearedStage = StageMgr.stageNum + 1;
		if (StageMgr.stageNum == 0)
		{
			AchievementMgr.GetInstance.IsChallenging = true;
		}
        // Index 9 is the last stage, so it goes to the ending instead of the victory panel, and
        // time stays frozen until OnClickEnding.
        if (StageMgr.stageNum == 9) {
	 		OnBossEnd();
		} else {
			pnlVictory.SetActive(true);
		}
    }

	public void OnBossEnd() {
		End();
	}

    private void End() {
        SoundMgr.instance.PlayBGM(victorySound);
        endingPopup.gameObject.SetActive(true);
		endingPopup.FindChild("Img_Ending").gameObject.SetActive(true);
    }

	public void OnFinalTouch() {
		Debug.Log("end");
		SoundMgr.instance.StopAllSound();
		SceneManager.LoadScene("CI");
	}

    /// <summary>
    /// Unlike victory, timeScale goes to 1 here so the death animation plays and the scaled-time
    /// Invoke below fires.
    /// </summary>
    public void OnDefeated() {
		SoundMgr.instance.PlaySoundEffect (1f, defeatedSound);
		Time.timeScale = 1f;
		// The caution shows unless the stored "PSCN" value is above the current stage: with "PSCN"
		// at 3, dying on stage 2 hides it and dying on stage 3 shows it.
		if (PlayerPrefs.GetInt("PSCN") > StageMgr.stageNum) 
		{
			defeatCaution.SetActive(false);
		}
		else 
		{
			defeatCaution.SetActive(true);
		}
		resultImage.enabled = true;
		pnlDefeated.SetActive(true);
		pnlDefeated.transform.FindChild("Img_Dead").GetComponent<Animator>().SetBool("OnDead", true);
		pnlVictory.SetActive(false);
		pnlPuase.SetActive(false);
		// At timeScale 1 this fires after five seconds; AdsInToGame cancels it with CancelInvoke.
		Invoke("GoToMainOnDefeated", 5f);
    }

    public void OnPuase() {
		SoundMgr.instance.PlaySoundEffect (1f, OnPopUpSound);
        Time.timeScale = 0f;                      
        resultImage.enabled = true;
		pnlDefeated.SetActive(false);
		pnlVictory.SetActive(false);
		pnlPuase.SetActive(true);
    }

	public void OffPuase() {
		Time.timeScale = 1f;
		resultImage.enabled = false;
		pnlDefeated.SetActive(false);
		pnlVictory.SetActive(false);
		pnlPuase.SetActive(false);
	}

	/// <summary>
	/// Opening settings does not change timeScale.
	/// </summary>
	public void OnSetting() {
		resultImage.enabled = true;
		pnlSetting.SetActive(true);
	}

	public void OffSetting() {
		pnlSetting.SetActive(false);
	}

	private void ClosePnl() {
		Time.timeScale = 1f;
		pnlDefeated.SetActive(false);
		pnlVictory.SetActive(false);
		pnlPuase.SetActive(false);
	}

	/// <summary>
	/// Each case reassigns the value stageNum already has, so the same stage reloads; a value
	/// outside 0 to 9 loads nothing.
	/// </summary>
	public void PlayAgain() {
		Time.timeScale = 1f;
		ClosePnl();
		switch (StageMgr.stageNum) {
			case 0:
				StageMgr.stageNum = 0;
				SceneManager.LoadScene("scLoding");
				break;
			case 1:
				StageMgr.stageNum = 1;
				SceneManager.LoadScene("scLoding");
				break;
            case 2:
				StageMgr.stageNum = 2;
				SceneManager.LoadScene("scLoding");
                break;
            case 3:
				StageMgr.stageNum = 3;
				SceneManager.LoadScene("scLoding");
                break;
            case 4:
				StageMgr.stageNum = 4;
				SceneManager.LoadScene("scLoding");
                break;  
            case 5:
				StageMgr.stageNum = 5;
				SceneManager.LoadScene("scLoding");
                break;
            case 6:
				StageMgr.stageNum = 6;
				SceneManager.LoadScene("scLoding");
                break;
            case 7:
				StageMgr.stageNum = 7;
				SceneManager.LoadScene("scLoding");
                break;
            case 8:
				StageMgr.stageNum = 8;
				SceneManager.LoadScene("scLoding");
                break;
            case 9:
				StageMgr.stageNum = 9;
				SceneManager.LoadScene("scLoding");
                break;
		}
	}

	public void OnClickEnding() {
		// The ending shows while the victory pause holds; Main would stay frozen at timeScale 0.
		Time.timeScale = 1f;
        SceneManager.LoadScene("Main");
    }

	public void OnClickQuitBtn() {
		pnlQuit.SetActive (true);
	}

	/// <summary>
	/// bgmSound is this object's own copy and starts true, so the first click turns music off; the
	/// button sprite is reloaded from Resources on every click.
	/// </summary>
	public void OnClickBGMSoundOnOff() {
		if (bgmSound == false) {
			bgmSound = true;
			SoundMgr.instance.IsBGMOn = true;
			pnlSetting.transform.FindChild("Background_sou").FindChild("Btn_BGMOnOff").GetComponent<Image>().sprite = Resources.Load<Sprite>("settings_on");
		}else {
			bgmSound = false;
			SoundMgr.instance.IsBGMOn = false;
			pnlSetting.transform.FindChild("Background_sou").FindChild("Btn_BGMOnOff").GetComponent<Image>().sprite = Resources.Load<Sprite>("settings_off");
		}
	}

	/// <summary>
	/// Same toggle as the music switch, applied to effects through SoundMgr.IsSoundEffectOn.
	/// </summary>
	public void OnClickEFFSoundOnOff() {
		if (effSound == false) {
			effSound = true;
			SoundMgr.instance.IsSoundEffectOn = true;
			pnlSetting.transform.FindChild("Background_sou").FindChild("Btn_EFFOnOff").GetComponent<Image>().sprite = Resources.Load<Sprite>("settings_on");
		}else {
			effSound = false;
			SoundMgr.instance.IsSoundEffectOn = false;
			pnlSetting.transform.FindChild("Background_sou").FindChild("Btn_EFFOnOff").GetComponent<Image>().sprite = Resources.Load<Sprite>("settings_off");
		}
	}

    public void OnClickSetSound()
    {
        pnlSetting.transform.FindChild("Background_sou").gameObject.SetActive(true);
		pnlSetting.transform.FindChild("Background_set").gameObject.SetActive(false);
    }

    public void OnClickSetCredit()
    {
		pnlSetting.transform.FindChild("Background_set").gameObject.SetActive(true);
		pnlSetting.transform.FindChild("Background_sou").gameObject.SetActive(false);
	}

	/// <summary>
	/// Loads the stage already stored in stageNum, so NextStagePOP must have advanced it first; for
	/// indexes 0 to 9 every case loads the same scene.
	/// </summary>
	public void PlayNext() {
		ClosePnl();
		Time.timeScale = 1f;
		switch (StageMgr.stageNum) {
			case 0:
				SceneManager.LoadScene("scLoding");
				break;
			case 1:
				SceneManager.LoadScene("scLoding");
				break;
            case 2:
				SceneManager.LoadScene("scLoding");
                break;
            case 3:
				SceneManager.LoadScene("scLoding");
                break;
            case 4:
				SceneManager.LoadScene("scLoding");
                break;  
            case 5:
				SceneManager.LoadScene("scLoding");
                break;
            case 6:
				SceneManager.LoadScene("scLoding");
                break;
            case 7:
				SceneManager.LoadScene("scLoding");
                break;
            case 8:
				SceneManager.LoadScene("scLoding");
                break;
            case 9:
				SceneManager.LoadScene("scLoding");
                break;
		}
	}

    /// <summary>
    /// For indexes 0 to 8 this moves stageNum forward by one and shows that stage's preview. Sprite
    /// names are one-based and two-digit, so index 2 becomes stageNum 3 with "stage04". At index 9
    /// the popup opens with stageNum and the sprite unchanged.
    /// </summary>
    public void NextStagePOP() {
        ClosePnl();
        stagePopup.gameObject.SetActive(true);
		switch (StageMgr.stageNum) {
            case 0:
				StageMgr.stageNum = 1;
                stagePopup.FindChild("Img_Background").GetComponent<Image>().sprite = Resources.Load<Sprite>("stage02");
				break;
			case 1:
				StageMgr.stageNum = 2;
                stagePopup.FindChild("Img_Background").GetComponent<Image>().sprite = Resources.Load<Sprite>("stage03");
				break;
            case 2:
				StageMgr.stageNum = 3;
                stagePopup.FindChild("Img_Background").GetComponent<Image>().sprite = Resources.Load<Sprite>("stage04");
                break;
            case 3:
				StageMgr.stageNum = 4;
                stagePopup.FindChild("Img_Background").GetComponent<Image>().sprite = Resources.Load<Sprite>("stage05");
                break;
            case 4:
				StageMgr.stageNum = 5;
                stagePopup.FindChild("Img_Background").GetComponent<Image>().sprite = Resources.Load<Sprite>("stage06");
                break;  
            case 5:
				StageMgr.stageNum = 6;
                stagePopup.FindChild("Img_Background").GetComponent<Image>().sprite = Resources.Load<Sprite>("stage07");
                break;
            case 6:
				StageMgr.stageNum = 7;
                stagePopup.FindChild("Img_Background").GetComponent<Image>().sprite = Resources.Load<Sprite>("stage08");
                break;
            case 7:
				StageMgr.stageNum = 8;
                stagePopup.FindChild("Img_Background").GetComponent<Image>().sprite = Resources.Load<Sprite>("stage09");
                break;
            case 8:
				StageMgr.stageNum = 9;
                stagePopup.FindChild("Img_Background").GetComponent<Image>().sprite = Resources.Load<Sprite>("stage10");
                break;
		}
	}

	/// <summary>
	/// Only a finished ad sets gas.adsState and reloads the current stage. Skipped and Failed only
	/// log, and because AdsInToGame has already cancelled the timed return, the player stays on the
	/// defeat panel.
	/// </summary>
	private void HandleShowResult(ShowResult result) {
		switch(result) {
			case ShowResult.Finished:
				Time.timeScale = 1f;
				ClosePnl();
				gas.adsState = true;
				switch (StageMgr.stageNum) {
					case 0:
						StageMgr.stageNum = 0;
						SceneManager.LoadScene("scLoding");
						break;
					case 1:
						StageMgr.stageNum = 1;
						SceneManager.LoadScene("scLoding");
						break;
					case 2:
						StageMgr.stageNum = 2;
						SceneManager.LoadScene("scLoding");
						break;
					case 3:
						StageMgr.stageNum = 3;
						SceneManager.LoadScene("scLoding");
						break;
					case 4:
						StageMgr.stageNum = 4;
						SceneManager.LoadScene("scLoding");
						break;  
					case 5:
						StageMgr.stageNum = 5;
						SceneManager.LoadScene("scLoding");
						break;
					case 6:
						StageMgr.stageNum = 6;
						SceneManager.LoadScene("scLoding");
						break;
					case 7:
						StageMgr.stageNum = 7;
						SceneManager.LoadScene("scLoding");
						break;
					case 8:
						StageMgr.stageNum = 8;
						SceneManager.LoadScene("scLoding");
						break;
					case 9:
						StageMgr.stageNum = 9;
						SceneManager.LoadScene("scLoding");
						break;
				}
				Debug.Log("The ad was successfully shown.");
				break;
			case ShowResult.Skipped:
				Debug.Log("The ad was skipped before reaching the end.");
				break;
			case ShowResult.Failed:
				Debug.LogError("The ad failed to be shown.");
				break;
		}

    }

    /// <summary>
    /// Hides three children of the settings panel, found by name.
    /// </summary>
    public void DownMenuClose() {
        pnlSetting.transform.FindChild("Pnl_Settings").gameObject.SetActive(false);
        pnlSetting.transform.FindChild("Pnl02").gameObject.SetActive(false);
        pnlSetting.transform.FindChild("Pnl03").gameObject.SetActive(false);
    }

	private void GoToMain() {
		Time.timeScale = 1f;
		SceneManager.LoadScene("Main");
	}

    /// <summary>
    /// LoadScene finishes at the end of the frame, so the PlayerPrefs update below still runs.
    /// </summary>
    private void GoToMainOnDefeated() {
        Time.timeScale = 1f;
		SceneManager.LoadScene("Main");

		// "PSCN" only grows: stored 2 and dying on stage 4 writes 4, while stored 5 and dying on
		// stage 4 leaves 5.
		if (PlayerPrefs.GetInt("PSCN") <= StageMgr.stageNum) 
		{
			PlayerPrefs.SetInt("PSCN", StageMgr.stageNum);
		}
    }

	public void AdsInToGame() {
		// This cancels every pending Invoke on this component, including the scheduled
		// GoToMainOnDefeated.
		CancelInvoke();
		// If the rewarded placement is not ready, nothing is shown and the defeat panel stays open
		// with no timed return.
		if (Advertisement.IsReady("rewardedVideo")) {
            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show("rewardedVideo", options);
        }
	}

	public void OnClickBtnSfx() {
		// The click sound is gated on SoundMgr's effect flag, not on the local effSound copy.
		if(SoundMgr.instance.IsSoundEffectOn) {
			uiAudio.PlayOneShot(btnSound);
		}
	}

	public void OnClickQUITOkBtn() {
		// Music stops before GoToMain resets timeScale and loads Main.
		SoundMgr.instance.StopBGM();
		GoToMain();
	}

	public void OnClickQUITCancelBtn() {
		pnlQuit.SetActive (false);
	}
}
