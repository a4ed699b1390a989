using UnityEngine;
using Xunit;

public class AcrossScenesTests : Play
{
    static AchievementMgr Achievements { get { return Singleton<AchievementMgr>.GetInstance; } }

    /// <summary>
    /// Clears the current stage and starts the next. The 0.1 s wait lets the loading scene hand
    /// over to the stage scene.
    /// </summary>
    void ClearAndGoOn()
    {
        Do("send InGameUI OnVictory", "send InGameUI NextStagePOP", "send InGameUI PlayNext", "wait 0.1");
    }

    [Fact]
    public void AStageRunUnlocksItsAchievementsWhenSignedIn()
    {
        Launch();
        Do("send GameEngine OnSignInBtn");
        EnterStage(0);
        Do("send InGameUI OnVictory");
        Assert.Equal(1, PlayerPrefs.GetInt("AchievementChallenging"));
        Assert.Equal(1, PlayerPrefs.GetInt("AchievementClearedStage"));
        Do("send InGameUI NextStagePOP", "send InGameUI PlayNext", "wait 0.1");
        Do("send InGameUI OnVictory", "wait 6");
        Assert.Equal(2, PlayerPrefs.GetInt("AchievementClearedStage"));
        // The stage achievement is not reported at victory, even 6 s later. It is reported only
        // after the next-stage popup and 5 s more.
        Assert.DoesNotContain("[social] progress ACHIEVEMENT_1_STAGE_ID 100", reports);
        Do("send InGameUI NextStagePOP", "wait 5");
        Assert.Contains("[social] progress ACHIEVEMENT_1_STAGE_ID 100", reports);
        // The same check reports every later stage achievement with progress 0.
        for (int i = 2; i <= 9; i++)
            Assert.Contains("[social] progress ACHIEVEMENT_" + i + "_STAGES_ID 0", reports);
        Assert.Equal(1, PlayerPrefs.GetInt("AchievementNumber"));

        // The reports are emptied here so that the check on the next achievement can show the
        // first one is not reported again.
        reports.Clear();
        Do("send InGameUI PlayNext", "wait 0.1");
        ClearAndGoOn();
        Do("wait 5");
        Assert.Contains("[social] progress ACHIEVEMENT_2_STAGES_ID 100", reports);
        for (int i = 3; i <= 9; i++)
            Assert.Contains("[social] progress ACHIEVEMENT_" + i + "_STAGES_ID 0", reports);
        Assert.DoesNotContain("[social] progress ACHIEVEMENT_1_STAGE_ID 100", reports);
        Assert.Equal(2, PlayerPrefs.GetInt("AchievementNumber"));
        // This is the leaderboard score after clearing the first three stages. Stage 0 alone gives
        // 100.
        Assert.Equal(360, PlayerPrefs.GetInt("LeaderBoardScore"));

        Do("send InGameUI OnVictory");
        Assert.Equal(4, PlayerPrefs.GetInt("AchievementClearedStage"));
        Do("send InGameUI PlayAgain", "wait 0.1", "send InGameUI OnVictory");
        // Replaying a stage ends the run, so both the cleared count and the challenge flag fall
        // back to 0.
        Assert.Equal(0, PlayerPrefs.GetInt("AchievementClearedStage"));
        Assert.Equal(0, PlayerPrefs.GetInt("AchievementChallenging"));

        Relaunch();
        // Every victory adds to the total, replays included: 360 for stages 0 to 2, then 160 each
        // time stage 3 was cleared.
        Assert.Equal(360 + 160 + 160, Achievements.TotalScore);

        // Stages cleared between two checks unlock every achievement that they pass.
        Launch();
        Do("send GameEngine OnSignInBtn");
        EnterStage(0);
        // Three stages are cleared before a single check, so both the one-stage and the two-stage
        // achievements must unlock together.
        ClearAndGoOn();
        ClearAndGoOn();
        Do("send InGameUI OnVictory", "send InGameUI NextStagePOP", "wait 5");
        Assert.Contains("[social] progress ACHIEVEMENT_1_STAGE_ID 100", reports);
        Assert.Contains("[social] progress ACHIEVEMENT_2_STAGES_ID 100", reports);
    }

    [Fact]
    public void NoAchievementIsReportedSignedOutAndMainEndsTheRun()
    {
        Launch();
        EnterStage(0);
        ClearAndGoOn();
        Do("send InGameUI OnVictory", "send InGameUI NextStagePOP", "wait 6");
        // The run is still counted when signed out; only the reporting is withheld.
        Assert.Equal(2, Achievements.LastClearedStage);
        Assert.DoesNotContain(reports, r => r.StartsWith("[social]"));

        // Quitting to Main ends the run and clears both saved run values.
        Do("send InGameUI OnClickQUITOkBtn", "wait 0.1");
        Assert.False(Achievements.IsChallenging);
        Assert.Equal(0, PlayerPrefs.GetInt("AchievementChallenging"));
        Assert.Equal(0, PlayerPrefs.GetInt("AchievementClearedStage"));
    }

    [Fact]
    public void OneGameAdsKeepsTheAdsFlagAcrossScenes()
    {
        Launch();
        // The ads component must stay the same instance through the stage scene and back to Main.
        GameAdsState first = GameObject.Find("GameAds").GetComponent<GameAdsState>();
        Do("send GameEngine AdsInToGame", "wait 0.1");
        Assert.Same(first, InGameUICtrl.instance.gas);
        Do("send InGameUI OnClickQUITOkBtn", "wait 0.1");
        // Main builds a GameAds each time it loads, yet only one may remain as a root.
        Assert.Single(Player.Roots(), g => g.name == "GameAds");
        Assert.Same(first, GameEngine.instance.gas);
        Assert.True(first.adsState);
    }

    [Fact]
    public void TheItemGivesItselfUpAfterTwelveSecondsOrToTheBall()
    {
        Launch();
        EnterStage(0);
        var stage = GameObject.Find("StageMgr").GetComponent<StageMgr>();
        GameObject item = GameObject.Find("Item");
        // Paused time does not count. The item is still there after 11 + 0.7 running seconds and
        // gone at 12.
        Do("wait 11", "send InGameUI OnPuase", "wait 3", "send InGameUI OffPuase", "wait 0.7");
        Assert.True(item.activeSelf);
        Do("wait 0.3");
        Assert.False(stage.hasItem);
        Assert.False(item.activeSelf);
        Vector3 at = GameObject.Find("DestroyItemParticle(Clone)").transform.position;
        // The destroy particle appears at the item's scene position (1, 2).
        Assert.Equal((1f, 2f), (at.x, at.y));

        Do("send InGameUI PlayAgain", "wait 0.1");
        // Unity's == null is true for an object destroyed by the scene reload.
        Assert.True(item == null);
        stage = GameObject.Find("StageMgr").GetComponent<StageMgr>();
        item = GameObject.Find("Item");
        Do("hit Item Player");
        Assert.True(stage.hasItem);
        Assert.True(item.activeSelf);
        Do("hit Item Ball");
        Assert.False(stage.hasItem);
        Assert.False(item.activeSelf);
        Assert.NotNull(GameObject.Find("UseItemParticle(Clone)"));
        Assert.Contains("[sound] item on SoundMgr at volume 1", reports);
        // Once the ball has used the item, the 12-second timeout must not fire.
        Do("wait 13");
        Assert.Null(GameObject.Find("DestroyItemParticle(Clone)"));
    }

    [Fact]
    public void CloudsSpawnInTurnDriftAndLastTenSeconds()
    {
        Launch();
        GameObject first = GameObject.Find("Cloud1(Clone)");
        Vector3 spawner = GameObject.Find("Clouds").transform.position;
        Assert.Equal(spawner.y, first.transform.position.y);
        float r = first.GetComponent<CloudMove>().R;
        // R is drawn from 0.04 to just under 0.14.
        Assert.InRange(r, 0.04f, 0.1399999f);
        float x = first.transform.position.x;
        Do("wait 0.8");
        Assert.Null(GameObject.Find("Cloud2(Clone)"));
        // The cloud drifts 48 × R in 0.8 s. For example, R = 0.1 moves it 4.8 units.
        Assert.Equal(x + 48 * r, first.transform.position.x, 3);
        Do("wait 3.2");
        Assert.NotNull(GameObject.Find("Cloud2(Clone)"));
        Do("wait 5.8");
        // A cloud lives 10 s. It is still there at 9.8 s and gone at 10.1 s.
        Assert.True(first != null);
        Do("wait 0.3");
        Assert.True(first == null);
        // The scene's own Cloud is not removed by the spawner's timeout.
        Assert.NotNull(GameObject.Find("Cloud"));
        Do("wait 2");
        // The spawner takes the cloud prefabs in turn and comes back to Cloud1.
        Assert.NotNull(GameObject.Find("Cloud1(Clone)"));
    }
}
