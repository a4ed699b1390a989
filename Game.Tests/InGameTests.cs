/*
 * Drives the stage scene through InGameUI's button methods and checks what follows each outcome:
 * victory, the next stage, defeat with its delayed return and the ad retry, pause and replay, the
 * settings pop-up, the quit panel and the ending. Each test launches through Play, which replaces
 * the saved prefs and clears the reports on reaching Main. It then enters a stage by its
 * zero-based index with EnterStage. Expectations are read back from scene objects, Time.timeScale,
 * PlayerPrefs, the music source and the "[scene]", "[sound]" and "[social]" reports.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class InGameTests : Play
{
    /// <summary>
    /// A property, not a field, so each read goes through GetInstance again rather than keeping one
    /// value from before a launch.
    /// </summary>
    static AchievementMgr Achievements { get { return Singleton<AchievementMgr>.GetInstance; } }

    [Fact]
    public void VictoryPausesScoresAndReportsWhenSignedIn()
    {
        Launch();
        // With this sign-in the victory below is expected to report to the social services; the
        // second half skips it and expects no "[social]" lines.
        Do("send GameEngine OnSignInBtn");
        // EnterStage clicks index 3 as OnCLickStage04, which matches the ACHIEVEMENT_ID_STAGE_04
        // progress expected below.
        EnterStage(3);
        Do("send InGameUI OnVictory");
        Assert.Equal("victory", Bgm.clip.name);
        Assert.True(Bgm.isPlaying);
        // Victory freezes time at scale 0 while the victory music keeps playing.
        Assert.Equal(0f, Time.timeScale);
        Assert.True(At("InGameUI/Result").GetComponent<Image>().enabled);
        Assert.False(Shown("InGameUI/Result/Pnl_Defeated"));
        Assert.True(Shown("InGameUI/Result/Pnl_Victory"));
        Assert.Equal(160, PlayerPrefs.GetInt("LeaderBoardScore"));
        Assert.Contains("[social] progress ACHIEVEMENT_ID_STAGE_04 100", reports);
        Assert.Contains("[social] score LEADERBOARD_ID 160", reports);

        // Launch writes empty prefs, so "GoogleSignedIn" is gone, and no sign-in is sent this
        // time.
        Launch();
        EnterStage(0);
        Do("send InGameUI OnVictory");
        Assert.DoesNotContain(reports, r => r.StartsWith("[social]"));
        Assert.Equal(100, PlayerPrefs.GetInt("LeaderBoardScore"));
        Assert.Equal(1, Achievements.LastClearedStage);
        Assert.True(Achievements.IsChallenging);
    }

    [Fact]
    public void NextStageShowsTheNextStageAndLoadsIt()
    {
        Launch();
        EnterStage(4);
        // NextStagePOP restores time and sets stageNum to 5, one past index 4; the pop-up's sprite
        // is stage06, that index plus one.
        Do("send InGameUI OnVictory", "send InGameUI NextStagePOP");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Shown("InGameUI/Result/Pnl_Victory"));
        Assert.True(Shown("InGameUI/Pnl_POP"));
        Assert.Equal("stage06", SpriteOf("InGameUI/Pnl_POP/Img_Background"));
        Assert.Equal(5, StageMgr.stageNum);
        // Cleared so that the next assertion can require exactly these two scene loads, in this
        // order.
        reports.Clear();
        // The loading scene loads Stage at once, and the 0.1 s wait lets that second load run.
        Do("send InGameUI PlayNext", "wait 0.1");
        Assert.Equal(new[] { "[scene] scLoding", "[scene] Stage" }, reports);
        Assert.True(Shown("InGameUI"));
        Assert.Equal(5, StageMgr.stageNum);
    }

    [Fact]
    public void DefeatReturnsToMainAfterFiveSeconds()
    {
        // Launched on two saved values; with them the defeat in index 1 shows no caution image,
        // while the later one in index 3 does.
        Launch("PSCN=3\nchogiwha=1");
        EnterStage(1);
        Do("send InGameUI OnDefeated");
        Assert.Contains("[sound] defeated on SoundMgr at volume 1", reports);
        // Unlike victory and pause, defeat leaves time running, so the scaled waits below move the
        // delayed return on.
        Assert.Equal(1f, Time.timeScale);
        Assert.True(Shown("InGameUI/Result/Pnl_Defeated"));
        Assert.True(At("InGameUI/Result/Pnl_Defeated/Img_Dead").GetComponent<Animator>().GetBool("OnDead"));
        Assert.False(Shown("InGameUI/Result/Pnl_Victory"));
        Assert.False(Shown("InGameUI/Result/Pnl_Puase"));
        Assert.False(Shown("InGameUI/Img_DefeatCaution"));
        // 4.8 s is too soon and 5.1 s late enough, which brackets the return to Main at about five
        // seconds.
        Do("wait 4.8");
        Assert.DoesNotContain("[scene] Main", reports);
        Do("wait 0.3");
        Assert.Contains("[scene] Main", reports);

        EnterStage(3);
        Do("send InGameUI OnDefeated");
        Assert.True(Shown("InGameUI/Img_DefeatCaution"));
    }

    [Fact]
    public void AdRetryAfterDefeatRestartsTheStageOnlyWhenFinished()
    {
        Launch();
        EnterStage(2);
        Do("send InGameUI OnDefeated", "wait 1", "ad Skipped", "send InGameUI AdsInToGame");
        // Six seconds pass in all, past the five after which the test above returns to Main, yet
        // neither Main nor the loading scene is expected.
        Do("ad Failed", "send InGameUI AdsInToGame", "wait 5");
        Assert.True(Shown("InGameUI/Result/Pnl_Defeated"));
        Assert.DoesNotContain("[scene] Main", reports);
        Assert.DoesNotContain("[scene] scLoding", reports);

        // Only a finished ad restarts the stage: adsState is set on GameAds and the same stageNum
        // is loaded through the loading scene.
        Do("ad Finished", "send InGameUI AdsInToGame");
        Assert.Contains("[scene] scLoding", reports);
        Assert.True(GameObject.Find("GameAds").GetComponent<GameAdsState>().adsState);
        Do("wait 0.1");
        Assert.Contains("[scene] Stage", reports);
        Assert.False(Shown("InGameUI/Result/Pnl_Defeated"));
        Assert.Equal(2, StageMgr.stageNum);
    }

    [Fact]
    public void PauseResumesAndRetryReloadsTheStage()
    {
        Launch();
        EnterStage(6);
        // OnPuase plays the pop-up sound, stops time and enables the Result image; OffPuase
        // restores time, disables the image and hides the panel.
        Do("send InGameUI OnPuase");
        Assert.Contains("[sound] popup on SoundMgr at volume 1", reports);
        Assert.Equal(0f, Time.timeScale);
        Assert.True(At("InGameUI/Result").GetComponent<Image>().enabled);
        Assert.True(Shown("InGameUI/Result/Pnl_Puase"));
        Do("send InGameUI OffPuase");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(At("InGameUI/Result").GetComponent<Image>().enabled);
        Assert.False(Shown("InGameUI/Result/Pnl_Puase"));

        Do("send InGameUI OnPuase", "send InGameUI PlayAgain", "wait 0.1");
        Assert.Equal(1f, Time.timeScale);
        Assert.Contains("[scene] scLoding", reports);
        Assert.Equal(6, StageMgr.stageNum);
        Assert.True(Shown("InGameUI"));
    }

    [Fact]
    public void InGameSettingsSwitchSoundManagerSounds()
    {
        const string Settings = "InGameUI/Result/Pnl_Settings";
        Launch();
        EnterStage(0);
        Do("send InGameUI OnVictory", "send InGameUI OnSetting");
        Assert.True(Shown(Settings));
        SwapsTabs("InGameUI", Settings);
        Do("send InGameUI DownMenuClose");
        // DownMenuClose hides all three inner panels, one of which shares the outer Pnl_Settings
        // name.
        Assert.False(At(Settings + "/Pnl_Settings").activeSelf || At(Settings + "/Pnl02").activeSelf || At(Settings + "/Pnl03").activeSelf);

        Do("send InGameUI OnClickBGMSoundOnOff");
        Assert.False(SoundMgr.instance.IsBGMOn);
        Assert.False(Bgm.isPlaying);
        Assert.Equal("settings_off", SpriteOf(Settings + "/Background_sou/Btn_BGMOnOff"));
        Do("send InGameUI OnClickBGMSoundOnOff");
        Assert.True(SoundMgr.instance.IsBGMOn);
        Assert.Equal("settings_on", SpriteOf(Settings + "/Background_sou/Btn_BGMOnOff"));

        reports.Clear();
        // While effects are off, the button sound gives no report at all; once they are on,
        // exactly one is expected, made on InGameUI's own source.
        Do("send InGameUI OnClickEFFSoundOnOff", "send InGameUI OnClickBtnSfx");
        Assert.False(SoundMgr.instance.IsSoundEffectOn);
        Assert.Equal("settings_off", SpriteOf(Settings + "/Background_sou/Btn_EFFOnOff"));
        Assert.Empty(reports);
        Do("send InGameUI OnClickEFFSoundOnOff", "send InGameUI OnClickBtnSfx");
        Assert.True(SoundMgr.instance.IsSoundEffectOn);
        Assert.Equal("settings_on", SpriteOf(Settings + "/Background_sou/Btn_EFFOnOff"));
        Assert.Equal(new[] { "[sound] button on InGameUI at volume 1" }, reports);

        Do("send InGameUI OffSetting");
        Assert.False(Shown(Settings));
    }

    [Fact]
    public void QuitPanelOpensOnEscapeAndOkGoesToMain()
    {
        Launch();
        EnterStage(0);
        // The key press is seen only during the one frame that the key command runs.
        Do("key Escape");
        Assert.True(Shown("InGameUI/Pnl_QUIT"));
        Do("send InGameUI OnClickQUITCancelBtn");
        Assert.False(Shown("InGameUI/Pnl_QUIT"));
        Do("send InGameUI OnClickQuitBtn");
        Assert.True(Shown("InGameUI/Pnl_QUIT"));

        Do("send InGameUI OnVictory", "send InGameUI OnClickQUITOkBtn");
        Assert.False(Bgm.isPlaying);
        Assert.Equal(1f, Time.timeScale);
        Assert.Contains("[scene] Main", reports);
    }

    [Fact]
    public void EndingAfterTheLastStageLeadsBackThroughTheLogo()
    {
        Launch();
        EnterStage(9);
        Do("send InGameUI OnVictory");
        Assert.False(Shown("InGameUI/Result/Pnl_Victory"));
        Assert.True(Shown("InGameUI/Pnl_Ending/Img_Ending"));
        Assert.Equal("victory", Bgm.clip.name);
        // OnFinalTouch goes through the CI logo scene, which reaches Main within 2.1 s, the same
        // wait Play uses after launch.
        Do("send InGameUI OnFinalTouch");
        Assert.False(Bgm.isPlaying);
        Assert.Contains("[scene] CI", reports);
        Do("wait 2.1");
        Assert.Contains("[scene] Main", reports);

        EnterStage(9);
        reports.Clear();
        // OnClickEnding reaches Main within 0.5 s and sets GameEngine back to INTRO.
        Do("send InGameUI OnVictory", "send InGameUI OnClickEnding", "wait 0.5");
        Assert.Contains("[scene] Main", reports);
        Assert.Equal(GameEngine.State.INTRO, GameEngine.instance.state);
    }
}
