/*
 * Tracks a stage-clearing challenge and a running score, saving both in PlayerPrefs, and unlocks
 * stage achievements through Unity's Social API. Awake restores the saved state, then Start
 * launches a coroutine that every five seconds compares the last cleared stage with the count of
 * unlocked achievements and reports any newly earned ones. Game code drives progress through the
 * IsChallenging and LastClearedStage setters, which write through to PlayerPrefs and end the run
 * when it is abandoned or a stage is skipped. TotalScore accumulates accepted values and saves
 * them under its own key.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class AchievementMgr : Singleton<AchievementMgr>
{
    /// <summary>
    /// True while a run is in progress; cleared by the IsChallenging or LastClearedStage setters.
    /// </summary>
    private bool isChallenging;
    /// <summary>
    /// Highest stage cleared in the current run, kept consecutive by the LastClearedStage setter.
    /// </summary>
    private int lastClearedStage;
    /// <summary>
    /// Count of stage achievements already unlocked, set to 1 through 9 by the coroutine, which
    /// uses it to skip ones already reported.
    /// </summary>
    private int achievementNum;
    private int totalScore;

    private void Awake()
    {
        // GetInt returns 0 for a missing key, so a first launch starts with no run, no
        // achievements and zero score; the cleared stage is only restored when a run was saved as
        // active.
        if (PlayerPrefs.GetInt("AchievementChallenging") == 1)
        {
            isChallenging = true;

            lastClearedStage = PlayerPrefs.GetInt("AchievementClearedStage");
        }

        achievementNum = PlayerPrefs.GetInt("AchievementNumber");

        totalScore = PlayerPrefs.GetInt("LeaderBoardScore");
    }

    private void Start()
    {
        // Started once here; the coroutine restarts itself, so nothing else needs to call it.
        StartCoroutine(CheckAchievement());
    }

    private System.Collections.IEnumerator CheckAchievement()
    {
        // Without an active run, or with the login flag unset, nothing is reported this round and
        // the check is retried after the wait.
        if(isChallenging && GPGSMgr.GetInstance.bLogin)
        {
            // Only acts when the run has passed the last unlocked achievement, and then unlocks each
            // one in turn up to the run. For example, with achievementNum 1 and lastClearedStage 4,
            // cases 3 and 4 unlock achievements 2 and 3.
            for(int stage = achievementNum + 2; stage <= lastClearedStage; stage++)
            {
                // Each case marks one achievement complete at 100 and reports 0 for every higher
                // one; stages beyond 10 match no case and leave achievementNum unchanged.
                switch(stage)
                {
                    case 2:
                        Social.ReportProgress("ACHIEVEMENT_1_STAGE_ID", 100.0, (bool success) => { });

                        achievementNum = 1;

                        Social.ReportProgress("ACHIEVEMENT_2_STAGES_ID", 0, (bool success) => { });
                        Social.ReportProgress("ACHIEVEMENT_3_STAGES_ID", 0, (bool success) => { });
                        Social.ReportProgress("ACHIEVEMENT_4_STAGES_ID", 0, (bool success) => { });
                        Social.ReportProgress("ACHIEVEMENT_5_STAGES_ID", 0, (bool success) => { });
                        Social.ReportProgress("ACHIEVEMENT_6_STAGES_ID", 0, (bool success) => { });
                        Social.ReportProgress("ACHIEVEMENT_7_STAGES_ID", 0, (bool success) => { });
                        Social.ReportProgress("ACHIEVEMENT_8_STAGES_ID", 0, (bool success) => { });
                        Social.ReportProgress("ACHIEVEMENT_9_STAGES_ID", 0, (bool success) => { });

                        break;
                    case 3:

                        Social.ReportProgress("ACHIEVEMENT_2_STAGES_ID", 100.0, (bool success) => { });

                        achievementNum = 2;


                        Social.ReportProgress("ACHIEVEMENT_3_STAGES_ID", 0, (bool success) => { });
                        Social.ReportProgress("ACHIEVEMENT_4_STAGES_ID", 0, (bool success) => { });
                        Social.ReportProgress("ACHIEVEMENT_5_STAGES_ID", 0, (bool success) => { });
                        Social.ReportProgress("ACHIEVEMENT_6_STAGES_ID", 0, (bool success) => { });
                        Social.ReportProgress("ACHIEVEMENT_7_STAGES_ID", 0, (bool success) => { });
                        Social.ReportProgress("ACHIEVEMENT_8_STAGES_ID", 0, (bool success) => { });
                        Social.ReportProgress("ACHIEVEMENT_9_STAGES_ID", 0, (bool success) => { });

                        break;
                    case 4:

                        Social.ReportProgress("ACHIEVEMENT_3_STAGES_ID", 100.0, (bool success) => { });

                        achievementNum = 3;


                        Social.ReportProgress("ACHIEVEMENT_4_STAGES_ID", 0, (bool success) => { });
                        Social.ReportProgress("ACHIEVEMENT_5_STAGES_ID", 0, (bool success) => { });
                        Social.ReportProgress("ACHIEVEMENT_6_STAGES_ID", 0, (bool success) => { });
                        Social.ReportProgress("ACHIEVEMENT_7_STAGES_ID", 0, (bool success) => { });
                        Social.ReportProgress("ACHIEVEMENT_8_STAGES_ID", 0, (bool success) => { });
                        Social.ReportProgress("ACHIEVEMENT_9_STAGES_ID", 0, (bool success) => { });

                        break;
                    case 5:
                        Social.ReportProgress("ACHIEVEMENT_4_STAGES_ID", 100.0, (bool success) => { });

                        achievementNum = 4;


                        Social.ReportProgress("ACHIEVEMENT_5_STAGES_ID", 0, (bool success) => { });
                        Social.ReportProgress("ACHIEVEMENT_6_STAGES_ID", 0, (bool success) => { });
                        Social.ReportProgress("ACHIEVEMENT_7_STAGES_ID", 0, (bool success) => { });
                        Social.ReportProgress("ACHIEVEMENT_8_STAGES_ID", 0, (bool success) => { });
                        Social.ReportProgress("ACHIEVEMENT_9_STAGES_ID", 0, (bool success) => { });

                        break;
                    case 6:
                        Social.ReportProgress("ACHIEVEMENT_5_STAGES_ID", 100.0, (bool success) => { });

                        achievementNum = 5;


                        Social.ReportProgress("ACHIEVEMENT_6_STAGES_ID", 0, (bool success) => { });
                        Social.ReportProgress("ACHIEVEMENT_7_STAGES_ID", 0, (bool success) => { });
                        Social.ReportProgress("ACHIEVEMENT_8_STAGES_ID", 0, (bool success) => { });
                        Social.ReportProgress("ACHIEVEMENT_9_STAGES_ID", 0, (bool success) => { });

                        break;
                    case 7:

                        Social.ReportProgress("ACHIEVEMENT_6_STAGES_ID", 100.0, (bool success) => { });

                        achievementNum = 6;


                        Social.ReportProgress("ACHIEVEMENT_7_STAGES_ID", 0, (bool success) => { });
                        Social.ReportProgress("ACHIEVEMENT_8_STAGES_ID", 0, (bool success) => { });
                        Social.ReportProgress("ACHIEVEMENT_9_STAGES_ID", 0, (bool success) => { });

                        break;
                    case 8:

                        Social.ReportProgress("ACHIEVEMENT_7_STAGES_ID", 100.0, (bool success) => { });

                        achievementNum = 7;


                        Social.ReportProgress("ACHIEVEMENT_8_STAGES_ID", 0, (bool success) => { });
                        Social.ReportProgress("ACHIEVEMENT_9_STAGES_ID", 0, (bool success) => { });

                        break;
                    case 9:


                        Social.ReportProgress("ACHIEVEMENT_8_STAGES_ID", 100.0, (bool success) => { });

                        achievementNum = 8;


                        Social.ReportProgress("ACHIEVEMENT_9_STAGES_ID", 0, (bool success) => { });

                        break;
                    // The last achievement, so there are no higher ones to report.
                    case 10:

                        Social.ReportProgress("ACHIEVEMENT_9_STAGES_ID", 100.0, (bool success) => { });

                        achievementNum = 9;

                        break;
                }

                // Saved after every stage, so achievements reported before an interruption are not
                // reported again on the next launch.
                PlayerPrefs.SetInt("AchievementNumber", achievementNum);
            }
        }

        // Starting a fresh coroutine after the wait keeps the check running every five seconds for
        // the life of this object.
        yield return new WaitForSeconds(5.0f);

        StartCoroutine(CheckAchievement());
    }

    public bool IsChallenging
    {
        get
        {
            return isChallenging;
        }
        // Ending a run also clears the saved cleared stage, so a new run starts from stage 0.
        set
        {
            isChallenging = value;

            if(value == true)
                PlayerPrefs.SetInt("AchievementChallenging", 1);
            else
            {
                PlayerPrefs.SetInt("AchievementChallenging", 0);
                PlayerPrefs.SetInt("AchievementClearedStage", 0);
                lastClearedStage = 0;
            }
        }
    }

    public int LastClearedStage
    {
        get
        {
            return lastClearedStage;
        }
        set
        {
            // Only the next consecutive stage advances the run; any other value, including the
            // current one again, ends it. For example, with lastClearedStage 3, setting 4 saves 4,
            // while setting 3 or 6 resets to 0 and stops challenging.
            if(value == lastClearedStage + 1)
            {
                PlayerPrefs.SetInt("AchievementClearedStage", value);
                lastClearedStage = value;
            }
            else
            {
                PlayerPrefs.SetInt("AchievementClearedStage", 0);
                PlayerPrefs.SetInt("AchievementChallenging", 0);
                lastClearedStage = 0;
                isChallenging = false;
            }
        }
    }

    public int TotalScore
    {
        get
        {
            return totalScore;
        }
        set
        {
            // The value is added to the total, not assigned, and only when it is below the current
            // total plus 300. With totalScore 1000, setting 250 gives 1250, while setting 1400 is
            // ignored because 1400 is not below 1300.
            if(value < totalScore + 300)
            {
                totalScore += value;
                PlayerPrefs.SetInt("LeaderBoardScore", totalScore);
            }
        }
    }
}
