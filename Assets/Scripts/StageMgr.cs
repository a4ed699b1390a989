using UnityEngine;

/// <summary>
/// The stage scene's manager: which stage is played (the menus set it) and whether its item is
/// still out.
/// </summary>
public class StageMgr : MonoBehaviour
{
    public static int stageNum = 0;
    public bool hasItem = true;

    public void NoItem()
    {
        hasItem = false;
    }
}
