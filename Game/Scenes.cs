// The scenes, as Unity's scene files would hold them: only the objects, names, tags, components
// and Inspector values that the scripts look up. Sounds are named blanks; nothing is drawn.
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

static class Scenes
{
    /// <summary>
    /// Scene indexes are what SceneManager.LoadScene and Player.Launch take, and Program starts at
    /// 0.
    /// </summary>
    public static void Register()
    {
        Player.AddScene(0, "CI", CI);
        Player.AddScene(1, "Main", MainScene);
        Player.AddScene(2, "Stage", Stage);
        // The loading scene's own script is not among the scripts; it goes on to the stage that
        // StageMgr.stageNum names.
        Player.AddScene(3, "scLoding", () => SceneManager.LoadScene(2));
    }

    /// <summary>
    /// A new object starts active, so only active: false changes anything; the parent is set first.
    /// </summary>
    static GameObject Make(string name, Transform parent = null, bool active = true)
    {
        var g = new GameObject(name);
        g.transform.SetParent(parent);
        g.SetActive(active);
        return g;
    }

    static AudioClip Clip(string name)
    {
        return new AudioClip { name = name };
    }

    // An Inspector value on a private [SerializeField] field.
    static void Set(object target, string field, object value)
    {
        // Finds only a field declared on the target's own type under that exact name; a misspelt
        // name gives a null FieldInfo and a NullReferenceException.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }

    static void CI()
    {
        var ci = Make("CI").AddComponent<CIManager>();
        ci.source = ci.gameObject.AddComponent<AudioSource>();
        ci.source.clip = Clip("logo");
        ci.anim = ci.gameObject.AddComponent<Animator>();
    }

    /// <summary>
    /// Shared by Main's stage page and the stage scene's settings: the sound tab starts shown and
    /// the credit tab hidden.
    /// </summary>
    static void SoundButtons(Transform settings)
    {
        Transform sound = Make("Background_sou", settings).transform;
        Make("Btn_BGMOnOff", sound).AddComponent<Image>();
        Make("Btn_EFFOnOff", sound).AddComponent<Image>();
        Make("Background_set", settings, false);
    }

    static void MainScene()
    {
        // The managers are created before GameEngine, so they already exist when GameEngine is
        // added and woken.
        Make("GameAds").AddComponent<GameAdsState>();
        // SoundMgr's Awake adds its music source first, so the first AudioSource here, which the
        // tests read as Bgm, is the music.
        Make("SoundMgr").AddComponent<SoundMgr>();
        Make("AchievementMgr").AddComponent<AchievementMgr>();
        Make("GPGSMgr").AddComponent<GPGSMgr>();

        var engine = Make("GameEngine").AddComponent<GameEngine>();
        // GameEngine's own music source, which holds the title clip and is separate from
        // SoundMgr's.
        engine.bgmSource = engine.gameObject.AddComponent<AudioSource>();
        engine.bgmSource.clip = Clip("title_bgm");
        engine.clip = Clip("play");
        engine.btnSound = Clip("button");
        Make("Main Camera", engine.transform).AddComponent<AudioSource>();
        Transform canvas = Make("Canvas", engine.transform).transform;
        canvas.gameObject.AddComponent<Animator>();

        Transform intro = Make("Pnl_Intro", canvas).transform;
        intro.gameObject.AddComponent<Animator>();
        intro.gameObject.AddComponent<Image>();
        engine.japScript = Make("Img_JapScript", intro).AddComponent<Image>();
        engine.japScriptBlur = Make("Img_JapScriptBlur", intro).AddComponent<Image>();
        engine.subScript = Make("Img_SubScript", intro).AddComponent<Image>();
        engine.eyeMask = Make("Img_EyeMask", canvas).AddComponent<Image>();
        Make("Pnl_CI", canvas).AddComponent<Animator>();
        Transform title = Make("Pnl_Title", canvas).transform;
        title.gameObject.AddComponent<Animator>();
        GameObject play = Make("Img_Play", title);
        play.AddComponent<AudioSource>();
        play.AddComponent<Animator>();

        Transform stage = Make("Pnl_Stage", canvas).transform;
        SoundButtons(Make("Pnl_Settings", stage).transform);
        Transform store = Make("Pnl_STOREPOP", stage, false).transform;
        Make("Img_Life", store);
        Make("Img_Weapon", store, false);
        Transform popup = Make("Pnl_POP", stage, false).transform;
        Make("Img_Lock", popup);
        Make("Txt_StageNum", popup).AddComponent<Text>();
        Make("Img_Background", popup).AddComponent<Image>();
        // Ten icons, Stage1 to Stage10, one for each stage index 0 to 9 that the stage buttons
        // select; each has three markers that start hidden.
        for (int i = 1; i <= 10; i++)
        {
            Transform stageIcon = Make("Stage" + i, stage).transform;
            Make("Img_Stay", stageIcon, false);
            Make("Image", stageIcon, false);
            Make("Tombstone", stageIcon, false);
        }
        Make("Pnl_Defence", canvas);

        // The sign-in panel starts hidden, with the before-login view shown inside it and the
        // account picture and name hidden.
        engine.pnlGoogle = Make("Pnl_Google", canvas, false);
        engine.beforeLogIn = Make("Pnl_BeforeLogIn", engine.pnlGoogle.transform);
        engine.afterLogIn = Make("Pnl_AfterLogIn", engine.pnlGoogle.transform, false);
        engine.accImage = Make("Img_Account", engine.afterLogIn.transform).AddComponent<RawImage>();
        engine.accName = Make("Txt_Account", engine.afterLogIn.transform).AddComponent<Text>();

        // Instantiate's clone copies every component but the transform, so giving each prefab
        // CloudMove here makes every spawned cloud move too.
        var spawner = Make("Clouds").AddComponent<InstantiateSprite>();
        spawner.transform.position = new Vector3(-10f, 3f, 0f);
        spawner.clouds = new GameObject[3];
        for (int i = 0; i < spawner.clouds.Length; i++)
        {
            spawner.clouds[i] = Player.Prefab("Cloud" + (i + 1));
            spawner.clouds[i].AddComponent<CloudMove>();
        }
        // A cloud already placed in the scene, apart from the spawned ones.
        Make("Cloud").AddComponent<CloudMove>();
    }

    static void Stage()
    {
        // stageNum is static, so the value chosen in Main outlives the load into this scene.
        Make("StageMgr").AddComponent<StageMgr>();
        GameObject player = Make("Player");
        // The hit command and FindGameObjectWithTag work through tags; Player and Ball each carry
        // a Collider2D to hand over.
        player.tag = "Player";
        player.AddComponent<PlayerCtrl>();
        player.AddComponent<Collider2D>();
        GameObject ball = Make("Ball");
        ball.tag = "Ball";
        ball.AddComponent<Collider2D>();

        GameObject item = Make("Item");
        item.transform.position = new Vector3(1f, 2f, 0f);
        var itemCtrl = item.AddComponent<ItemCtrl>();
        // The particle prefabs and the sound go into private [SerializeField] fields, set by exact
        // name through Set.
        Set(itemCtrl, "destroyItemParticle", Player.Prefab("DestroyItemParticle"));
        Set(itemCtrl, "useItemParticle", Player.Prefab("UseItemParticle"));
        Set(itemCtrl, "itemSound", Clip("item"));

        var ui = Make("InGameUI").AddComponent<InGameUICtrl>();
        // InGameUI's own source, on which its button sound is reported as "[sound] button on
        // InGameUI at volume 1".
        ui.gameObject.AddComponent<AudioSource>();
        Set(ui, "OnPopUpSound", Clip("popup"));
        Set(ui, "victorySound", Clip("victory"));
        Set(ui, "defeatedSound", Clip("defeated"));
        ui.btnSound = Clip("button");
        Transform result = Make("Result", ui.transform).transform;
        // The Image starts disabled while Result itself stays active; pause and victory enable it.
        result.gameObject.AddComponent<Image>().enabled = false;
        Transform defeated = Make("Pnl_Defeated", result).transform;
        Make("Img_Dead", defeated).AddComponent<Animator>();
        Make("Pnl_Victory", result);
        Make("Pnl_Puase", result);
        // The settings pop-up starts hidden under Result. It holds the sound buttons and three
        // inner panels; the first shares its name and is reached with At as
        // Pnl_Settings/Pnl_Settings.
        Transform settings = Make("Pnl_Settings", result, false).transform;
        SoundButtons(settings);
        Make("Pnl_Settings", settings);
        Make("Pnl02", settings);
        Make("Pnl03", settings);
        Make("Pnl_QUIT", ui.transform);
        // The next-stage pop-up; the next-stage test reads its background sprite.
        Make("Img_Background", Make("Pnl_POP", ui.transform).transform).AddComponent<Image>();
        // The caution and the ending start hidden, and Img_Ending is hidden inside Pnl_Ending as
        // well, so both must be shown before the ending image counts as active in the hierarchy.
        ui.defeatCaution = Make("Img_DefeatCaution", ui.transform, false);
        ui.endingPopup = Make("Pnl_Ending", ui.transform, false).transform;
        Make("Img_Ending", ui.endingPopup, false);
    }
}
