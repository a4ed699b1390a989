using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MainSceneTests : Play
{
    const string Stage = "GameEngine/Canvas/Pnl_Stage";
    const string Settings = Stage + "/Pnl_Settings";

    static GameEngine Engine { get { return GameEngine.instance; } }

    [Fact]
    public void LogoSplashLoadsMainAfterTwoSeconds()
    {
        // The prefs start empty so that the first-run intro plays.
        File.WriteAllText(Environment.GetEnvironmentVariable("PLAYERPREFS"), "");
        Program.Start();
        var ci = GameObject.Find("CI").GetComponent<CIManager>();
        Assert.True(ci.anim.GetBool("Logo"));
        Assert.True(ci.source.isPlaying);
        // Main loads between 1.95 s and 2.05 s after the logo starts.
        Do("wait 1.95");
        Assert.DoesNotContain("[scene] Main", reports);
        Do("wait 0.1");
        Assert.Contains("[scene] Main", reports);
        Assert.NotNull(GameObject.Find("GameEngine"));
    }

    [Fact]
    public void IntroGoesToTitleAfterTenSecondsOrAtOnceWhenSeenBefore()
    {
        Launch();
        Assert.True(Shown("GameEngine/Canvas/Pnl_Intro"));
        Assert.True(At("GameEngine/Canvas/Pnl_Intro").GetComponent<Animator>().GetBool("Intro"));
        // The title panel is shown early, but the state stays INTRO until between 10.0 s and 10.4
        // s.
        Do("wait 0.2");
        Assert.Equal(GameEngine.State.INTRO, Engine.state);
        Assert.True(Shown("GameEngine/Canvas/Pnl_Title"));
        Do("wait 9.8");
        Assert.Equal(GameEngine.State.INTRO, Engine.state);
        Do("wait 0.4");
        Assert.Equal(GameEngine.State.TITLE, Engine.state);

        // With firstRun=2 the intro is skipped and the title music plays at once.
        Launch("firstRun=2");
        Assert.False(Shown("GameEngine/Canvas/Pnl_Intro"));
        Assert.Equal(GameEngine.State.TITLE, Engine.state);
        Assert.True(Shown("GameEngine/Canvas/Pnl_Title"));
        Assert.True(Engine.bgmSource.isPlaying);
    }

    [Fact]
    public void TapSkipsToTitleWhichRevealsInSteps()
    {
        Launch();
        // A tap goes to TITLE at once. The music starts only between 1.4 s and 1.6 s later.
        Do("wait 1", "tap");
        Assert.Equal(GameEngine.State.TITLE, Engine.state);
        Do("wait 1.4");
        Assert.False(Engine.bgmSource.isPlaying);
        Do("wait 0.2");
        Assert.True(Engine.bgmSource.isPlaying);
        Assert.False(Shown("GameEngine/Canvas/Pnl_Intro"));
        var title = At("GameEngine/Canvas/Pnl_Title").GetComponent<Animator>();
        // The title animation starts between 2.3 s and 2.7 s after the tap. The eye mask goes
        // between 7.8 s and 8.2 s.
        Do("wait 0.7");
        Assert.False(title.GetBool("titleAnim"));
        Do("wait 0.4");
        Assert.True(title.GetBool("titleAnim"));
        Do("wait 5.1");
        Assert.True(Engine.eyeMask.gameObject.activeSelf);
        Do("wait 0.4");
        Assert.False(Engine.eyeMask.gameObject.activeSelf);

        Launch();
        // The skip button starts the music at once, unlike a tap, and the title animation within
        // 1.1 s.
        Do("wait 1", "send GameEngine OnClickSkipBtn");
        Assert.False(Shown("GameEngine/Canvas/Pnl_Intro"));
        Assert.True(Engine.bgmSource.isPlaying);
        Do("wait 1.1");
        Assert.True(At("GameEngine/Canvas/Pnl_Title").GetComponent<Animator>().GetBool("titleAnim"));
    }

    [Fact]
    public void PlayOpensTheStagePageAndBackReturnsToTitle()
    {
        Launch();
        Do("wait 0.2", "send GameEngine OnClickPlayBtn");
        Assert.Contains("[sound] play on Img_Play at volume 1", reports);
        Assert.True(Shown(Stage));
        var play = At("GameEngine/Canvas/Pnl_Title/Img_Play").GetComponent<Animator>();
        var canvas = At("GameEngine/Canvas").GetComponent<Animator>();
        Assert.True(play.GetBool("ClickPlay"));
        // The canvas Touch flag follows the play click by between 0.5 s and 0.7 s.
        Do("wait 0.5");
        Assert.False(canvas.GetBool("Touch"));
        Do("wait 0.2");
        Assert.True(canvas.GetBool("Touch"));
        Assert.False(At("GameEngine/Canvas/Pnl_Title").GetComponent<Animator>().GetBool("titleAnim"));

        // Back must clear both flags, or the next play click would not animate again.
        Do("send GameEngine BackBtn");
        Assert.False(play.GetBool("ClickPlay"));
        Assert.False(canvas.GetBool("Touch"));
        Assert.Equal(GameEngine.State.TITLE, Engine.state);
    }

    [Fact]
    public void StageSelectShowsLocksAndMarkersAndEntersThePickedStage()
    {
        // A PSCN of 5 given alone is reset to 0 on launch.
        Launch("PSCN=5");
        Assert.Equal(0, PlayerPrefs.GetInt("PSCN"));

        Launch("PSCN=2\nchogiwha=1");
        // With PSCN=2, stage 03 opens without a lock and stage 05 is locked.
        Do("send GameEngine OnClickPlayBtn", "send GameEngine OnCLickStage03", "send GameEngine ShowPopup");
        Assert.True(Shown(Stage + "/Pnl_POP"));
        Assert.Equal("Stage 03", At(Stage + "/Pnl_POP/Txt_StageNum").GetComponent<Text>().text);
        Assert.Equal("stage03", SpriteOf(Stage + "/Pnl_POP/Img_Background"));
        Assert.False(Shown(Stage + "/Pnl_POP/Img_Lock"));
        Do("send GameEngine OnCLickStage05");
        Assert.Equal("Stage 05", At(Stage + "/Pnl_POP/Txt_StageNum").GetComponent<Text>().text);
        Assert.True(Shown(Stage + "/Pnl_POP/Img_Lock"));
        // The stage at PSCN (Stage3 is index 2) gets the stay markers. The earlier stages get
        // tombstones.
        Assert.True(At(Stage + "/Stage3/Img_Stay").activeSelf && At(Stage + "/Stage3/Image").activeSelf);
        Assert.True(At(Stage + "/Stage1/Tombstone").activeSelf && At(Stage + "/Stage2/Tombstone").activeSelf);
        Do("send GameEngine ClosePopup");
        Assert.False(Shown(Stage + "/Pnl_POP"));

        // Stage buttons are one-based and stageNum is zero-based, so Stage02 enters stageNum 1.
        Do("send GameEngine OnCLickStage02", "send GameEngine IntoGame");
        Assert.Contains("[scene] Stage", reports);
        Assert.Equal(1, StageMgr.stageNum);
    }

    [Fact]
    public void OnlyAFinishedAdEntersTheStage()
    {
        Launch();
        // Only a finished ad sets the ads flag and loads the stage.
        Do("ad Skipped", "send GameEngine AdsInToGame");
        Assert.DoesNotContain("[scene] Stage", reports);
        Assert.False(GameObject.Find("GameAds").GetComponent<GameAdsState>().adsState);
        Do("ad Finished", "send GameEngine AdsInToGame");
        Assert.Contains("[scene] Stage", reports);
        Assert.True(GameObject.Find("GameAds").GetComponent<GameAdsState>().adsState);
    }

    [Fact]
    public void SettingsSwitchSoundsAndAreRestoredOnTheNextLaunch()
    {
        Launch();
        Do("send GameEngine OnClickPlayBtn", "send GameEngine SettingsPopup");
        Assert.True(Shown(Settings));
        SwapsTabs("GameEngine", Settings);
        Do("send GameEngine DownMenuClose");
        Assert.False(Shown(Settings));
        Do("send GameEngine OnClickSettingBtn");
        Assert.True(Shown(Settings));

        // The saved bgm value is 1 when the music is off. The music volume is 0.3 when on and 0
        // when off.
        Do("send GameEngine OnClickBGMSoundOnOff");
        Assert.Equal("settings_off", SpriteOf(Settings + "/Background_sou/Btn_BGMOnOff"));
        Assert.Equal(1, PlayerPrefs.GetInt("bgm"));
        Assert.Equal(0f, Engine.bgmSource.volume);
        Do("send GameEngine OnClickBGMSoundOnOff");
        Assert.Equal("settings_on", SpriteOf(Settings + "/Background_sou/Btn_BGMOnOff"));
        Assert.Equal(0, PlayerPrefs.GetInt("bgm"));
        Assert.Equal(0.3f, Engine.bgmSource.volume);

        reports.Clear();
        Do("send GameEngine OnClickBtnSfx");
        // On Main the button sound plays on the Main Camera's AudioSource.
        Assert.Contains("[sound] button on Main Camera at volume 1", reports);
        reports.Clear();
        // The saved sfx value is also 1 when off. Turning effects off mutes both the engine and
        // the camera sources.
        Do("send GameEngine OnClickEFFSoundOnOff");
        Assert.Equal("settings_off", SpriteOf(Settings + "/Background_sou/Btn_EFFOnOff"));
        Assert.Equal(1, PlayerPrefs.GetInt("sfx"));
        Assert.Equal(0f, Engine.source.volume);
        Assert.Equal(0f, Engine.cameraAudio.volume);
        Assert.False(SoundMgr.instance.IsSoundEffectOn);
        Do("send GameEngine OnClickBtnSfx");
        Assert.DoesNotContain(reports, r => r.StartsWith("[sound]"));

        // The music is turned off again so that both off states must survive the relaunch.
        Do("send GameEngine OnClickBGMSoundOnOff");
        Relaunch();
        Assert.Equal("settings_off", SpriteOf(Settings + "/Background_sou/Btn_BGMOnOff"));
        Assert.Equal("settings_off", SpriteOf(Settings + "/Background_sou/Btn_EFFOnOff"));
        Assert.Equal(0f, Engine.bgmSource.volume);
        Assert.Equal(0f, Engine.source.volume);
        Assert.Equal(0f, Engine.cameraAudio.volume);
        Assert.False(SoundMgr.instance.IsBGMOn);
        Assert.False(SoundMgr.instance.IsSoundEffectOn);
    }

    [Fact]
    public void StoreSwitchesItemsAndLinksOpenTheirAddresses()
    {
        Launch();
        Do("send GameEngine OnClickPlayBtn", "send GameEngine StorePOP");
        Assert.True(Shown(Stage + "/Pnl_STOREPOP"));
        Do("send GameEngine OnClickStoreWeapon");
        Assert.True(Shown(Stage + "/Pnl_STOREPOP/Img_Weapon"));
        Assert.False(Shown(Stage + "/Pnl_STOREPOP/Img_Life"));
        Assert.Equal(GameEngine.StoreState.RACKET, Engine.storeState);
        Do("send GameEngine OnClickStoreLife");
        Assert.True(Shown(Stage + "/Pnl_STOREPOP/Img_Life"));
        Assert.False(Shown(Stage + "/Pnl_STOREPOP/Img_Weapon"));
        Assert.Equal(GameEngine.StoreState.HEART, Engine.storeState);
        Do("send GameEngine StorePOPExit");
        Assert.False(Shown(Stage + "/Pnl_STOREPOP"));

        // Each link button reports its own address, in the order pressed.
        Do("send GameEngine WatanabeURLBtn", "send GameEngine HardURLBtn", "send GameEngine OnClickBtn02");
        Assert.Equal(new[] {
            "[url] https://www.wilson.com/en-us/explore/tennis/federer-pro-staff",
            "[url] http://shop.head.com/en/tennis/racquets/graphene-xt-instinct-mp-6.html",
            "[url] https://www.facebook.com/examplestudio" }, reports.FindAll(r => r.StartsWith("[url]")));
    }

    [Fact]
    public void SignInShowsTheAccountAndIsSilentOnTheNextLaunch()
    {
        Launch();
        // Without a saved sign-in the account stays signed out.
        Do("wait 1");
        Assert.False(Engine.IsSignedIn);
        Assert.True(Engine.beforeLogIn.activeSelf);
        Assert.False(Engine.afterLogIn.activeSelf);
        Do("send GameEngine GooglePop");
        Assert.True(Engine.pnlGoogle.activeSelf);

        Do("send GameEngine OnSignInBtn", "wait 0.1");
        Assert.True(Engine.afterLogIn.activeSelf);
        Assert.False(Engine.beforeLogIn.activeSelf);
        // The account text is the user name upper-cased, on a second line.
        Assert.Equal("YOU'RE SIGNED IN AS\n" + Environment.UserName.ToUpper(), Engine.accName.text);
        Assert.NotNull(Engine.accImage.texture);
        Assert.Equal(1, PlayerPrefs.GetInt("GoogleSignedIn"));
        Do("send GameEngine OnClickAchievementBtn", "send GameEngine OnClickLeaderBoardBtn");
        Assert.Contains(reports, r => r.StartsWith("[social] achievements:"));
        Assert.Contains(reports, r => r.StartsWith("[social] leaderboard:"));

        Do("send GameEngine OnSignOutBtn");
        Assert.True(Engine.beforeLogIn.activeSelf);
        Assert.False(Engine.afterLogIn.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("GoogleSignedIn"));
        Do("send GameEngine GoogleExit");
        Assert.False(Engine.pnlGoogle.activeSelf);

        // A saved sign-in is restored without the button, between 0.8 s and 1.1 s after launch.
        Do("send GameEngine OnSignInBtn");
        Relaunch();
        Do("wait 0.8");
        Assert.False(Engine.IsSignedIn);
        Do("wait 0.3");
        Assert.True(Engine.IsSignedIn);
        Assert.True(Engine.afterLogIn.activeSelf);
    }
}
