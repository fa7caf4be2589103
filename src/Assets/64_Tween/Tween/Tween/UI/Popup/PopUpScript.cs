/*
 * Handles the buttons of a popup menu. Each working handler plays the click sound, then opens a
 * web page, quits, hides the popup or loads another scene. On scene 0, Start reads the saved
 * "privacy_policy_scene" flag. While the flag is 0 the particles play and the scene stays; once
 * accept_btn_fun has stored 1, it loads build index 1 straight away.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Purchasing;

public class PopUpScript : MonoBehaviour
{

    public GameObject privacy_policy;
    public GameObject exit_game;
    public GameObject rate_game;
    public string Android_Rate_us_link;
    public string IOS_Rate_us_link;
    public string Android_MoreGame_link;
    public string IOS_MoreGames_link;
    public string Android_Privacy_policy_link;
    public string IOS_privacy_policy_link;

    public string[] In_House_Game_links;

    public AudioSource anim_sound;
    public AudioSource click_sound;

    public ParticleSystem particles;
    // Start is called before the first frame update
    void Start()
    {
        if (SceneManager.GetActiveScene().buildIndex == 0)
        {
            // GetInt returns 0 for a key that was never saved, so a first launch counts as not yet
            // accepted.
            if(PlayerPrefs.GetInt("privacy_policy_scene") == 0)
            {
                particles.Play();
            }
            else
            {
                SceneManager.LoadScene(1);
            }
        }                
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void stop_animator()
    {
    }
    /// <summary>
    /// n is 1-based and must lie between 1 and the array length: n = 1 opens
    /// In_House_Game_links[0], and n = 0 throws IndexOutOfRangeException.
    /// </summary>
    public void In_House_Advertisement(int n)
    {
        click_sound.Play();
        Application.OpenURL(In_House_Game_links[n-1]);
    }
    public void rate_btn_fun()
    {
        click_sound.Play();
        Application.OpenURL(Android_Rate_us_link);
    }
    public void more_btn_fun()
    {
        click_sound.Play();
        Application.OpenURL(Android_MoreGame_link);
    }
    public void privacy_btn_fun()
    {
        click_sound.Play();
        Application.OpenURL("https://privacy-policy.example/policy");
    }
    public void exit_game_btn_fun()
    {
        click_sound.Play();
        Application.Quit();
    }
    public void accept_btn_fun()
    {
        click_sound.Play();
        PlayerPrefs.SetInt("privacy_policy_scene", 1);
        SceneManager.LoadScene(1);
    }

    public void no_btn()
    {
        click_sound.Play();
        // Disabling and rebinding the Animator resets it, so it no longer writes the transform
        // after the scale below hides this object.
        GetComponent<Animator>().enabled = false;
        GetComponent<Animator>().Rebind();
        this.gameObject.transform.localScale = new Vector3(0f, 0f, 1f);

        exit_game.SetActive(false);
    }
    public void later_btn_fun()
    {
        click_sound.Play();
        // Unlike accept_btn_fun this leaves the saved flag at 0, so scene 0 stops here again next
        // time.
        SceneManager.LoadScene(2);
    }

}
