/*
 * Resets the time scale to normal, starts the logo animation and its sound, then loads the Main
 * scene two seconds later through Invoke.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class CIManager : MonoBehaviour
{
    public AudioSource source;
    public Animator anim;
    // Use this for initialization
    void Start()
    {
        Time.timeScale = 1.00f;
        anim.SetTrigger("Logo");
        source.Play();
        Invoke("GoTitle", 2);
    }

    private void GoTitle()
    {
        SceneManager.LoadScene("Main");
    }
}
