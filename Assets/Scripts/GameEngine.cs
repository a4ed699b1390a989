/*
 * Runs the main menu scene as a singleton state machine that moves from NONE through COMPANY and
 * INTRO to TITLE. Invoke delays and Time.time deadlines order the intro fade, the title reveal and
 * the eye mask. Awake reads the saved first-run value and either plays the intro or jumps straight
 * to TITLE. Start then finds the panels under Canvas, restores the saved sound settings and begins
 * GPGSMgr sign-in once. Every frame, Update syncs the sign-in panels and redraws the stage popup
 * and stage markers from touchStage and playerStageClearNum, which the stage buttons set. Button
 * handlers open pop-ups, toggle and save sound settings, and load the game scene either directly
 * or after a finished rewarded ad.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

public class GameEngine : MonoBehaviour {

    /// <summary>
    /// Set by the first GameEngine to wake; any later copy destroys its own object in Awake.
    /// </summary>
    public static GameEngine instance = null;

    public enum State
    {
        NONE, COMPANY, INTRO, TITLE, INGAME
    }

    public enum StoreState
    {
        HEART, RACKET
    }

    /// <summary>
    /// Starts at NONE. Awake may move it straight to TITLE; otherwise Update walks it through NONE,
    /// COMPANY, INTRO and TITLE.
    /// </summary>
    public State state = State.NONE;

    private Transform companyCI;
    private Animator comAnim;
    private Transform intro;
    private Transform title;
    private Transform stage;
    private Transform defence;
    private Transform setting;
    private float tellme;
    private float why;
    private Vector2 freestyle;
    /// <summary>
    /// These three fields are Time.time deadlines for the title sequence. float.MaxValue means not
    /// scheduled, so the Time.time &gt;= checks in Update stay false until a step assigns a real
    /// time.
    /// </summary>
    private float titleRevealTime = float.MaxValue;
    private float titleAnimTime = float.MaxValue;
    private float eyeMaskOffTime = float.MaxValue;
    private bool isFirst = true; // 게임시작 할 때 최초 1번만 실행되게 한다

    // Pnl_Intro
    public Graphic eyeMask;
    public Graphic japScript;
    public Graphic japScriptBlur;
    public Graphic subScript;

    public int initialRun = 0;  //first execute value  0 => 아직 한번도 플레이 하지 않음, 1 => 한번 플레이 함, 2 => 한번도 그만두지 않고 플레이 함, 3 -> eyemask test redu  

    // Stage
    public int touchStage = 0;  // stage별 정보를 담기 위한 변수
    /// <summary>
    /// Count of cleared stages, loaded from PSCN in Start. Update treats it as the zero-based index
    /// of the stage to mark as current.
    /// </summary>
    public int playerStageClearNum = 0;

    // STORE
    public Transform store;
    /// <summary>
    /// bgmSound and effSound mirror the saved bgm and sfx settings, and the sound toggles flip
    /// them.
    /// </summary>
    public bool bgmSound = true;
    public bool effSound = true;
    public bool storeheart = true;
    public StoreState storeState;

    public GameAdsState gas;

    public AudioClip clip;
    public AudioClip btnSound;
    public AudioSource source;
    public AudioSource cameraAudio;
    public AudioSource bgmSource;

    // Google Play Services
    public GameObject pnlGoogle;
    /// <summary>
    /// The setter swaps the before and after sign-in panels. Update writes this property every
    /// frame from GPGSMgr.bLogin, so a value set anywhere else is replaced on the next Update.
    /// </summary>
    public bool IsSignedIn
    {
        get
        {
            return isSignedIn;
        }
        set
        {
            isSignedIn = value;
            if(value)
            {
                beforeLogIn.SetActive(false);
                afterLogIn.SetActive(true);
            }
            else
            {
                beforeLogIn.SetActive(true);
                afterLogIn.SetActive(false);
            }
        }
    }
    protected bool isSignedIn;
    public GameObject beforeLogIn;
    public GameObject afterLogIn;
    public RawImage accImage; // update avatar on the UI
    public Text accName; // update avatar on the UI

    // Use this for initialization
    void Awake()
    {
        if (instance == null)
            instance = this;
        else if (instance != this)
            Destroy(this.gameObject);

        // Needs an object named GameAds that carries GameAdsState in the scene; HandleShowResult
        // writes its adsState flag.
        gas = GameObject.Find("GameAds").GetComponent<GameAdsState>();

        // PlayerPrefs returns 0 for a missing key, so a fresh install takes the intro branch; only
        // values above 1 skip straight to TITLE.
        initialRun = PlayerPrefs.GetInt("firstRun");
        if(initialRun>1)
        {
            intro = transform.FindChild("Canvas").FindChild("Pnl_Intro");
            intro.gameObject.SetActive(false);
            intro.GetComponent<Animator>().SetBool("Intro", false);
            state = State.TITLE;
        }
        else
        {
            intro = transform.FindChild("Canvas").FindChild("Pnl_Intro");
            intro.gameObject.SetActive(true);
            intro.GetComponent<Animator>().SetBool("Intro", true);
            // After 5 s CompanyStep moves NONE to COMPANY. Update's NONE case also schedules it,
            // and CompanyStep does nothing once the state has left NONE.
            Invoke("CompanyStep", 5f);
        }
    }

    void Start()
    {
        // A missing key reads as 0, so this block zeroes PSCN on the first launch and marks itself
        // done by writing 1.
        if(PlayerPrefs.GetInt("chogiwha") == 0)
        {
            PlayerPrefs.SetInt("PSCN", 0);
            PlayerPrefs.SetInt("chogiwha", 1);
        }

        // "PlayerStageClearNum"의 int 값을 불러와서 playerStageClearNum 값을 갱신한다
        if (PlayerPrefs.GetInt("PSCN") > playerStageClearNum)
            playerStageClearNum = PlayerPrefs.GetInt("PSCN");


        // 최초 실행후 Company Intro 컷 후 띄울 것들
        companyCI = transform.FindChild("Canvas").FindChild("Pnl_CI");
        companyCI.gameObject.SetActive(false);
        comAnim = companyCI.GetComponent<Animator>();

        // 첫번째 Intro 컷 후 띄울 것들
        title = transform.FindChild("Canvas").FindChild("Pnl_Title");
        // The title panel starts visible only when Awake already chose TITLE; otherwise IntroStep
        // turns it on.
        title.gameObject.SetActive(state == State.TITLE);

        // 완주하고 돌아오면 띄울 스테이지 페이지
        stage = transform.FindChild("Canvas").FindChild("Pnl_Stage");
        stage.gameObject.SetActive(false);

        // 게임에서 패배한 이후 터치시 나타나는 페이지
        defence = transform.FindChild("Canvas").FindChild("Pnl_Defence");
        defence.gameObject.SetActive(false);

        // 스테이지 페이지 톱니바퀴에서 팝업되는 세팅 페이지
        setting = stage.FindChild("Pnl_Settings");
        setting.gameObject.SetActive(false);

        // 상점 팝업
        store = stage.FindChild("Pnl_STOREPOP");

        source = title.FindChild("Img_Play").GetComponent<AudioSource>();
        cameraAudio = transform.FindChild("Main Camera").GetComponent<AudioSource>();

        // A launch that Awake sent straight to TITLE reveals the title at once.
        titleRevealTime = state == State.TITLE ? Time.time : float.MaxValue;
        titleAnimTime = float.MaxValue;
        eyeMaskOffTime = float.MaxValue;
		isFirst = true; // 타이틀에서 게임이 시작할 때마다 초기화 한다
        //Pnl_Intro
        eyeMask.CrossFadeAlpha(1f, 0.1f, true);
        japScript.CrossFadeAlpha(1f, 0.1f, true);
        japScriptBlur.CrossFadeAlpha(1f, 0.1f, true);
        subScript.CrossFadeAlpha(1f, 0.1f, true);

        PlayerPrefs.GetInt("bgm");
        PlayerPrefs.GetInt("sfx");

        // Saved bgm and sfx values use 1 for off and 0 for on; any other stored value leaves the
        // field defaults and the current volumes as they are. On means music at 0.3 volume and
        // effects at 1.0.
        if (PlayerPrefs.GetInt("bgm") == 1)
        {
            bgmSound = false;
            setting.FindChild("Background_sou").FindChild("Btn_BGMOnOff").GetComponent<Image>().sprite = Resources.Load<Sprite>("settings_off");
            bgmSource.volume = 0.0f;
            SoundMgr.instance.IsBGMOn = false;
        }
        else if(PlayerPrefs.GetInt("bgm") == 0)
        {
            bgmSound = true;
            setting.FindChild("Background_sou").FindChild("Btn_BGMOnOff").GetComponent<Image>().sprite = Resources.Load<Sprite>("settings_on");
            bgmSource.volume = 0.3f;
            SoundMgr.instance.IsBGMOn = true;
        }

        if (PlayerPrefs.GetInt("sfx") == 1)
        {
            effSound = false;
            setting.FindChild("Background_sou").FindChild("Btn_EFFOnOff").GetComponent<Image>().sprite = Resources.Load<Sprite>("settings_off");
            source.volume = 0.0f;
            cameraAudio.volume = 0.0f;
            SoundMgr.instance.IsSoundEffectOn = false;
        }
        else if (PlayerPrefs.GetInt("sfx") == 0)
        {
            effSound = true;
            setting.FindChild("Background_sou").FindChild("Btn_EFFOnOff").GetComponent<Image>().sprite = Resources.Load<Sprite>("settings_on");
            source.volume = 1.0f;
            cameraAudio.volume = 1.0f;
            SoundMgr.instance.IsSoundEffectOn = true;
        }

        // Sign-in setup runs only while GPGSMgr's isFirstRun is true, and the flag is cleared
        // right after the coroutine starts.
        if (GPGSMgr.GetInstance.isFirstRun)
        {
            StartCoroutine(GPGSInit());
            GPGSMgr.GetInstance.isFirstRun = false;
        }
        AchievementMgr.GetInstance.IsChallenging = false;
    }

    /// <summary>
    /// Initializes GPGSMgr and waits one second before checking Social.localUser. If the user is
    /// not authenticated, it retries login only when GoogleSignedIn was saved as 1.
    /// </summary>
    IEnumerator GPGSInit()
    {
        GPGSMgr.GetInstance.InitializeGPGS();

        yield return new WaitForSeconds(1.0f);

        if (!Social.localUser.authenticated)
        {
            IsSignedIn = false;
            if(PlayerPrefs.GetInt("GoogleSignedIn") == 1)
            GPGSMgr.GetInstance.LoginGPGS();
        }
        else
            IsSignedIn = true;
    }

    void Update()
    {
        // Mirrors GPGSMgr.bLogin into IsSignedIn every frame, keeping the sign-in panels in step
        // with login changes made anywhere.
        if (!GPGSMgr.GetInstance.bLogin)
            IsSignedIn = false;
        else
            IsSignedIn = true;
        
        switch (state)
        {
            case State.NONE:
                // Runs every frame while the state is NONE and queues many CompanyStep calls; the
                // first one to fire changes the state and the rest have no effect.
                Invoke("CompanyStep", 0.1f);
                break;

            case State.COMPANY:
                // IntroStep completes in the same frame, so COMPANY lasts a single Update.
                IntroStep();
                break;

            case State.INTRO:
                // This also reschedules every frame while in INTRO. TitleStep acts only in INTRO,
                // so the earliest pending call wins: 10 s after entering INTRO on a first run, 0.5
                // s otherwise.
                if (initialRun == 0) // 만약 유저가 튜토리얼을 본 적이 없다면
                {
                    Invoke("TitleStep", 10.0f);  // 대기시간 10초 후 타이틀로 간다
                }
                else
                    Invoke("TitleStep", 0.5f);
                break;

            case State.TITLE:
                // titleRevealTime is set by TitleStep to 1.5s after the intro fade, so the title
                // reveal waits for that fade, or to now when the intro is skipped; isFirst keeps
                // this block to a single pass.
                if (isFirst && Time.time >= titleRevealTime)
                {
                    bgmSource.Play();            
                    intro.gameObject.SetActive(false);

                    // Example: if TitleStep ran at t = 20 s, the reveal happens at 21.5. The eye
                    // mask then starts a 1.5 s fade and the title animation is due at 22.5.
                    eyeMask.CrossFadeAlpha(0f, 1.5f, true);
                    isFirst = false;
                    titleAnimTime = Time.time + 1f;

                }
                // Resetting titleAnimTime to MaxValue makes this fire once. It then schedules the
                // eye mask to be switched off 5.5 s later, at 28.0 in the example above.
                if (Time.time >= titleAnimTime)
                {
                    title.GetComponent<Animator>().SetBool("titleAnim", true);
                    titleAnimTime = float.MaxValue;
                    eyeMaskOffTime = Time.time + 5.5f;
                }
                // Turns the mask object off well after its 1.5 s fade has ended, and resets the
                // deadline so this runs once.
                if (Time.time >= eyeMaskOffTime)
                {
                    eyeMaskOffTime = float.MaxValue;
                    eyeMask.gameObject.SetActive(false);
                }

                // Clears the canvas Retouch flag on every frame spent in TITLE.
                transform.FindChild("Canvas").GetComponent<Animator>().SetBool("Retouch", false);
                break;

            case State.INGAME:
                break;
        }

        // While a TitleStep call is pending, a tap or click cancels every queued TitleStep and
        // runs it at once, which ends the intro wait early.
        if (IsInvoking("TitleStep"))
        {   // 1번만 실행되게 한다
            if (Input.GetMouseButtonDown(0))
            {
                CancelInvoke("TitleStep");                

                TitleStep();
            }

        }

        // 스테이지별 정보
        // "%02d" 는 두 자리 숫자로 받아온다는 거임 자세한 건 에디트 텍스트 쪽 보심 됨
        string touchStageString = string.Format("{0:00}", (touchStage + 1));

        // 스크롤뷰에서 터치한 스테이지가 현재 플레이어의 클리어넘버 보다 같거나 같을 때만 터치가 가능하게 하기 위해
        if(playerStageClearNum >= touchStage)
        {
            // The lock is hidden for any stage at or below playerStageClearNum. Example: with 2
            // cleared, indexes 0 to 2 are open and index 3 shows the lock.
            stage.FindChild("Pnl_POP").FindChild("Img_Lock").gameObject.SetActive(false);
        }
        else
        {
            stage.FindChild("Pnl_POP").FindChild("Img_Lock").gameObject.SetActive(true);
        }

        // touchStageString is touchStage + 1 padded to two digits. So touchStage 0 shows "Stage
        // 01" and loads the sprite resource "stage01", and touchStage 9 gives "10".
        stage.FindChild("Pnl_POP").FindChild("Txt_StageNum").GetComponent<Text>().text = "Stage " + touchStageString;        
        stage.FindChild("Pnl_POP").FindChild("Img_Background").GetComponent<Image>().sprite = Resources.Load<Sprite>("stage" + (touchStageString));

        // 스테이지 비석, 깃발 멈춤
        for (int i = 0; i <= playerStageClearNum; i++)
        {
            // Walks stages 0 through playerStageClearNum. Earlier ones get a tombstone, and the
            // one equal to the clear count gets the stay marker. Example: with 3 cleared, Stage1
            // to Stage3 show tombstones and Stage4 shows the marker.
            string stageName = "Stage" + (i + 1);

            if (i == playerStageClearNum)
            {
                // For index 10 and above the marker block is skipped. With 10 cleared, Stage1 to
                // Stage10 all keep tombstones.
                if (i < 10) // 11에서 인트 오버로드 났다
                {
                    stage.FindChild(stageName).FindChild("Img_Stay").gameObject.SetActive(true);
                    stage.FindChild(stageName).FindChild("Image").gameObject.SetActive(true);
                    stage.FindChild(stageName).FindChild("Tombstone").gameObject.SetActive(false);
                }
            }
            else
            {
                stage.FindChild(stageName).FindChild("Img_Stay").gameObject.SetActive(false);
                stage.FindChild(stageName).FindChild("Image").gameObject.SetActive(false);
                stage.FindChild(stageName).FindChild("Tombstone").gameObject.SetActive(true);
            }
        }

        switch (storeState)
        {
            case StoreState.HEART:
                break;
            case StoreState.RACKET:
                break;
        }
    }

    /// <summary>
    /// Only moves NONE to COMPANY, so repeated or late Invoke calls have no effect.
    /// </summary>
    void CompanyStep()
    {
        if (state == State.NONE)
            state = State.COMPANY;
    }

    /// <summary>
    /// Leaves COMPANY for INTRO: it shows the title panel with its animation flag cleared and hides
    /// the company logo panel.
    /// </summary>
    void IntroStep()
    {
        if (state == State.COMPANY)
        {
            // 타이틀 띄우기
            title.gameObject.SetActive(true);
            title.GetComponent<Animator>().SetBool("titleAnim", false);
            companyCI.gameObject.SetActive(false);
            state = State.INTRO;

        }
    }

    /// <summary>
    /// Ends the intro by fading the intro image and texts out over 0.5 s and setting the title
    /// reveal 1.5 s ahead, which Update's TITLE case waits for. Calls outside INTRO do nothing, so
    /// the repeated scheduling and the tap shortcut settle on one run.
    /// </summary>
    void TitleStep()
    {
        if (state == State.INTRO)
        {
            //intro 애니메이션 종료
            state = State.TITLE;


            intro.GetComponent<Image>().CrossFadeAlpha(0f, 0.5f, true);
            japScript.CrossFadeAlpha(0f, 0.5f, true);
            japScriptBlur.CrossFadeAlpha(0f, 0.5f, true);
            subScript.CrossFadeAlpha(0f, 0.5f, true);

            titleRevealTime = Time.time + 1.5f;
        }
    }

    #region ButtonClick Methods

    public void OnClickPlayBtn()
    {
        // 스타트 버튼 튕달이
        if (!source.isPlaying)
        {
            source.PlayOneShot(clip);
        }

        PlayerPrefs.Save();

        // Pnl_Stage 
        stage.gameObject.SetActive(true);

        title.FindChild("Img_Play").GetComponent<Animator>().SetBool("ClickPlay", true);

        // IntoStage sets the canvas Touch flag 0.6 s after the button's ClickPlay animation is
        // triggered.
        Invoke("IntoStage", 0.6f);
    }

    public void OnClickSkipBtn()
    {
        // Jumping straight to TITLE skips TitleStep, so the title reveal is due at once.
        intro.gameObject.SetActive(false);
        state = State.TITLE;
        titleRevealTime = Time.time;
    }

    public void DownMenuClose()  // Down 메뉴바에서 나갈 때
    {
        setting.gameObject.SetActive(false);
    }
    #endregion

    void IntoStage()
    {
        transform.FindChild("Canvas").GetComponent<Animator>().SetBool("Touch", true);
        title.GetComponent<Animator>().SetBool("titleAnim", false);
    }

    /// <summary>
    /// Clears the two animator flags set by OnClickPlayBtn and IntoStage, taking the canvas back
    /// from the stage view. The state returns to TITLE, whose one-time reveal stays guarded by
    /// isFirst.
    /// </summary>
    public void BackBtn()
    {
        title.FindChild("Img_Play").GetComponent<Animator>().SetBool("ClickPlay", false);
        transform.FindChild("Canvas").GetComponent<Animator>().SetBool("Touch", false);
        ReTitle();
    }

    void ReTitle()
    {
        state = State.TITLE;
    }

    #region Pop-up methods
    /// <summary>
    /// GetInfo starts only when the user is already logged in; otherwise the panel opens without
    /// account details until OnSignInBtn runs.
    /// </summary>
    public void GooglePop()
    {
        pnlGoogle.SetActive(true);
        if(GPGSMgr.GetInstance.bLogin)
            StartCoroutine(GetInfo());
    }

    public void GoogleExit()
    {
        pnlGoogle.SetActive(false);
    }

    public void StorePOP()  // stage 눌렀을 때 중앙 하트 클릭해서 상점 팝업 
    {
        stage.FindChild("Pnl_STOREPOP").gameObject.SetActive(true);
    }

    public void StorePOPExit()  // exit 버튼 눌러서 팝업 끄는 것
    {
        stage.FindChild("Pnl_STOREPOP").gameObject.SetActive(false);
    }

    public void ShowPopup() // Stage에서 눌렀을 때 스테이지, 하트 1개 와 플레이 버튼 로딩 전까지 팝업
    {
        stage.FindChild("Pnl_POP").gameObject.SetActive(true);
    }

    public void ClosePopup()
    {
        stage.FindChild("Pnl_POP").gameObject.SetActive(false);
    }

    public void SettingsPopup() // stage 에서 톱니바퀴 버튼 눌러 나오는 팝업 - 로스트, 대쉬 세팅
    {
        setting.gameObject.SetActive(true);
    }

    /// <summary>
    /// Turns off this scene's camera and canvas before loading the scene at build index 2.
    /// </summary>
    public void IntoGame()
    {
        transform.FindChild("Main Camera").gameObject.SetActive(false);
        transform.FindChild("Canvas").gameObject.SetActive(false);
        SceneManager.LoadScene(2);
    }
    #endregion

    /// <summary>
    /// Only a finished rewarded ad sets adsState true and enters the game. A skip or failure clears
    /// the flag and leaves the player in the current scene.
    /// </summary>
    private void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                gas.adsState = true;
                IntoGame();
                Debug.Log("The ad was successfully shown.");
                break;

            case ShowResult.Skipped:
                gas.adsState = false;
                Debug.Log("The ad was skipped before reaching the end.");
                break;

            case ShowResult.Failed:
                gas.adsState = false;
                Debug.LogError("The ad failed to be shown.");
                break;
        }
    }

    //stage play play ads
    public void AdsInToGame() // 광고표시
    {
            // If the rewardedVideo placement is not ready, nothing happens; the game is entered
            // only from HandleShowResult.
            if (Advertisement.IsReady("rewardedVideo"))
            {
                var options = new ShowOptions { resultCallback = HandleShowResult };
                Advertisement.Show("rewardedVideo", options);


            }

    }

    /// <summary>
    /// Flips bgmSound and saves it with the codes Start reads: 0 for on at volume 0.3, and 1 for
    /// off at volume 0.
    /// </summary>
    public void OnClickBGMSoundOnOff()
    {
        if (!bgmSound)
        {
            bgmSound = true;
            setting.FindChild("Background_sou").FindChild("Btn_BGMOnOff").GetComponent<Image>().sprite = Resources.Load<Sprite>("settings_on");
            PlayerPrefs.SetInt("bgm", 0);
            bgmSource.volume = 0.3f;
        }
        else
        {
            bgmSound = false;
            setting.FindChild("Background_sou").FindChild("Btn_BGMOnOff").GetComponent<Image>().sprite = Resources.Load<Sprite>("settings_off");
            PlayerPrefs.SetInt("bgm", 1);
            bgmSource.volume = 0.0f;
        }
    }

    /// <summary>
    /// Effects follow the same pattern. SoundMgr's flag, the button sprite, the sfx key and both
    /// effect sources change together, with volume 1.0 for on and 0 for off.
    /// </summary>
    public void OnClickEFFSoundOnOff()
    {
        if (!effSound)
        {
            effSound = true;
            SoundMgr.instance.IsSoundEffectOn = true;
            setting.FindChild("Background_sou").FindChild("Btn_EFFOnOff").GetComponent<Image>().sprite = Resources.Load<Sprite>("settings_on");
            PlayerPrefs.SetInt("sfx", 0);
            source.volume = 1.0f;
            cameraAudio.volume = 1.0f;
        }
        else
        {
            effSound = false;
            SoundMgr.instance.IsSoundEffectOn = false;
            setting.FindChild("Background_sou").FindChild("Btn_EFFOnOff").GetComponent<Image>().sprite = Resources.Load<Sprite>("settings_off");
            PlayerPrefs.SetInt("sfx", 1);
            source.volume = 0.0f;
            cameraAudio.volume = 0.0f;
        }

    }
    /// <summary>
    /// Store tabs: HEART shows Img_Life and RACKET shows Img_Weapon, each hiding the other image.
    /// </summary>
    public void OnClickStoreLife()
    {
        storeState = StoreState.HEART;
        store.FindChild("Img_Life").gameObject.SetActive(true);
        store.FindChild("Img_Weapon").gameObject.SetActive(false);

    }
    public void OnClickStoreWeapon()
    {
        storeState = StoreState.RACKET;
        store.FindChild("Img_Life").gameObject.SetActive(false);
        store.FindChild("Img_Weapon").gameObject.SetActive(true);
    }
    /// <summary>
    /// OnClickSetSound and OnClickSetCredit swap which of the two settings sub-panels is visible.
    /// </summary>
    public void OnClickSetSound()
    {
        setting.FindChild("Background_sou").gameObject.SetActive(true);
        setting.FindChild("Background_set").gameObject.SetActive(false);
    }

    /// <summary>
    /// Opens a fixed web page in the system browser.
    /// </summary>
    public void WatanabeURLBtn()  //웹 URL 오픈
    {
        Application.OpenURL("https://www.wilson.com/en-us/explore/tennis/federer-pro-staff");
    }

    public void HardURLBtn()  //웹 URL 오픈
    {
        Application.OpenURL("http://shop.head.com/en/tennis/racquets/graphene-xt-instinct-mp-6.html");
    }

    public void OnClickSetCredit()
    {
        setting.FindChild("Background_set").gameObject.SetActive(true);
        setting.FindChild("Background_sou").gameObject.SetActive(false);
    }

    public void OnClickSettingBtn()
    {
        setting.gameObject.SetActive(true);
    }

    public void OnClickBtn02()
    {
        Application.OpenURL("https://www.facebook.com/examplestudio");
    }

    public void OnClickBtn03()
    {

    }

    public void OnClickShowAds()
    {

    }

    /// <summary>
    /// Each stage button stores its zero-based index here, for the popup that Update draws, and
    /// also in StageMgr.stageNum.
    /// </summary>
    public void OnCLickStage01()
    {
        touchStage = 0;
        StageMgr.stageNum = 0;

    }

    public void OnCLickStage02()
    {
        touchStage = 1;
        StageMgr.stageNum = 1;
    }

    public void OnCLickStage03()
    {
        touchStage = 2;
        StageMgr.stageNum = 2;
    }

    public void OnCLickStage04()
    {
        touchStage = 3;
        StageMgr.stageNum = 3;
    }

    public void OnCLickStage05()
    {
        touchStage = 4;
        StageMgr.stageNum = 4;
    }

    public void OnCLickStage06()
    {
        touchStage = 5;
        StageMgr.stageNum = 5;
    }

    public void OnCLickStage07()
    {
        touchStage = 6;
        StageMgr.stageNum = 6;
    }

    public void OnCLickStage08()
    {
        touchStage = 7;
        StageMgr.stageNum = 7;
    }

    public void OnCLickStage09()
    {
        touchStage = 8;
        StageMgr.stageNum = 8;
    }

    public void OnCLickStage10()
    {
        touchStage = 9;
        StageMgr.stageNum = 9;
    }

    /// <summary>
    /// Plays the button click through the camera source only while effects are on.
    /// </summary>
    public void OnClickBtnSfx()
    {
        if (effSound)
        {
            cameraAudio.PlayOneShot(btnSound);
        }
    }
    #region Play Game Services - Other Method

    // Sign In button
    public void OnSignInBtn()
    {
        // GetInfo starts right away and waits frame by frame for bLogin, so the panel fills in
        // once the login completes.
        GPGSMgr.GetInstance.LoginGPGS();
        StartCoroutine(GetInfo());
    }

    // Sign Out button
    public void OnSignOutBtn()
    {
        GPGSMgr.GetInstance.LogoutGPGS();
    }

    /// <summary>
    /// Polls each frame until the user is logged in and writes the uppercased player name. It then
    /// polls again until the avatar texture is available before showing it.
    /// </summary>
    IEnumerator GetInfo()
    {
        Debug.Log("Getting info...");
        do
        {
            yield return null;
        } while(!GPGSMgr.GetInstance.bLogin);
        accName.text = "YOU'RE SIGNED IN AS\n" + GPGSMgr.GetInstance.GetNameGPGS().ToUpper();
        while(GPGSMgr.GetInstance.GetImageGPGS() == null)
        {
            yield return null;
        }
        accImage.texture = GPGSMgr.GetInstance.GetImageGPGS();
    }

    public void OnClickAchievementBtn()
    {
        // Both this and the leaderboard button open the built-in Social UI.
        Social.ShowAchievementsUI();
    }

    public void OnClickLeaderBoardBtn()
    {
        Social.ShowLeaderboardUI();
    }
    #endregion
}
