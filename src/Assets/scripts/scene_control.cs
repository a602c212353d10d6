/*
 * Controls a level scene. It shows the level label for two seconds, then opens the pause, passed
 * and death panels. It persists the ad countdowns across loads. play_or_next() acts on the current
 * state: it loads the next level or returns home when passed, resumes when paused, and reloads
 * after death. Flags are set from player through set_play_or_next_bool() and death().
 */
using UnityEngine;
using UnityEngine.TextCore;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class scene_control : MonoBehaviour
{
    public GameObject show_object;
    public GameObject pause_img;
    public GameObject good_pass_png;
    public GameObject death_png;
    public GameObject close_button;
    public GameObject player_object;
    
    public Text start_text;
    float text_timer = 2f;


    private int all_scene_count = 8;
    private int ads_countdown;
    private int ads_countdown_two;
    private bool death_bool = false;
    public int current_scene;
    private bool play_or_next_bool;
    // Start is called before the first frame update
    void Start()
    {
        start_text.text = "Level " + current_scene;
        // The label uses the inspector value, and the incremented value is used later for scene
        // indices.
        current_scene++;
        ads_countdown = PlayerPrefs.GetInt("ads_countdown", 5);
        ads_countdown_two = PlayerPrefs.GetInt("ads_countdown_two", 3);
    }

    // Update is called once per frame
    void Update()
    {
        text_timer -= Time.deltaTime;
        if(text_timer < 0)
        {
            // This removes only the Text component, not its GameObject.
            Destroy(start_text);
        }
    }
    public void reload()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
    public void show_pause()
    {
        if(play_or_next_bool)
        {
            pause_img.SetActive(false);
            good_pass_png.SetActive(true);
            death_png.SetActive(false);
            // Only the passed panel hides the close button, and the pause panel leaves it as it
            // was.
            close_button.SetActive(false);
        }
        else
        {
            pause_img.SetActive(true);
            good_pass_png.SetActive(false);
            death_png.SetActive(false);
        }
               
        show_object.SetActive(true);
        // Steering stays off until close_pause() or play_or_next() turns it back on.
        player_object.GetComponent<player>().touch_input_bool(false);
    }
    public void death()
    {
        
        death_bool = true;
        pause_img.SetActive(false);
        good_pass_png.SetActive(false);
        death_png.SetActive(true);
        close_button.SetActive(false);
        show_object.SetActive(true);
        // With the defaults 5 and 3, every fifth death shows the default ad. On the third such ad,
        // death 15, the "rewardedVideo" placement plays instead and both counters reset. Deaths 5
        // and 10 show the default ad.
        ads_countdown--;
        if(ads_countdown <= 0)
        {
            ads_countdown_two--;
            if(ads_countdown_two <= 0)
            {
                Advertisement.Show("rewardedVideo");
                ads_countdown = 5;
                ads_countdown_two = 3;
            }
            else
            {
                Advertisement.Show();
                ads_countdown = 5;
            }
            PlayerPrefs.SetInt("ads_countdown_two", ads_countdown_two);
        }
        // Saved on every death so the countdown carries over scene reloads.
        PlayerPrefs.SetInt("ads_countdown", ads_countdown);
    }
    public void close_pause()
    {
        show_object.SetActive(false);
        player_object.GetComponent<player>().touch_input_bool(true);
    }
    public void return_home()
    {
        SceneManager.LoadScene(0);
    }
    public void set_play_or_next_bool()
    {
        play_or_next_bool = true;
    }
    public void death_status()
    {
        death_bool = true;

    }
    

    public void play_or_next()
    {
        if (play_or_next_bool)
        {
            // With current_scene set to 3 in the inspector, Start makes it 4. Since 3 < 8, build
            // index 5 loads. Starting from 8, the saved flag is set and the home scene loads.
            if((current_scene - 1) < all_scene_count)
            {
                SceneManager.LoadScene(current_scene + 1);
            }
            else
            {
                PlayerPrefs.SetInt("pass_level", 1);
                SceneManager.LoadScene(0);
            }
        }
        // A plain pause: hide the panel and hand control back to the player.
        if(!play_or_next_bool && !death_bool)
        {
            show_object.SetActive(false);
            player_object.GetComponent<player>().touch_input_bool(true);
        }
        if(death_bool)
        {
            // After death the same level restarts.
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        }
    }
}
