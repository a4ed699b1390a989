using UnityEngine;

/// <summary>
/// Google Play Games sign-in through the engine's Social API. GameEngine follows bLogin every
/// frame, and reads "GoogleSignedIn" for a silent sign-in on the next launch.
/// </summary>
public class GPGSMgr : Singleton<GPGSMgr>
{
    public bool bLogin = false;
    public bool isFirstRun = true;

    public void InitializeGPGS()
    {
        bLogin = Social.localUser.authenticated;
    }

    public void LoginGPGS()
    {
        Social.localUser.Authenticate((bool success) =>
        {
            if (success)
            {
                bLogin = true;
                PlayerPrefs.SetInt("GoogleSignedIn", 1);
            }
        });
    }

    public void LogoutGPGS()
    {
        bLogin = false;
        PlayerPrefs.SetInt("GoogleSignedIn", 0);
    }

    public string GetNameGPGS()
    {
        return Social.localUser.userName;
    }

    public Texture2D GetImageGPGS()
    {
        return Social.localUser.image;
    }
}
