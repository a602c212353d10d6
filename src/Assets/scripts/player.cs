/*
 * Moves the player with finger drags and handles trigger contacts by tag. A "mob" contact starts
 * that mob's explosion and "mob_exp" kills the player through scene_control. A "coin" contact
 * counts toward this level. "pass" ends the level, saving the coins and the scene's build index.
 * scene_control turns touch steering off and on while its panels are open.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class player : MonoBehaviour
{
    public float speed;
    public Text coin_count_text;
    /// <summary>
    /// Coins from this attempt only. They are added to the saved total on "pass", so dying loses
    /// them.
    /// </summary>
    int coin = 0;
    Rigidbody2D rb2d;
    public GameObject scene_main_control_object;
    bool touch_input;
    // Start is called before the first frame update
    void Start()
    {
        rb2d = GetComponent<Rigidbody2D>();
        touch_input = true;
    }

    // Update is called once per frame
    void FixedUpdate()
    {
        if(touch_input)
        {
            if (Input.touchCount > 0)
            {
                Touch touch = Input.GetTouch(0);
                if (touch.phase == TouchPhase.Moved)
                {
                    Vector2 touchDeltaPosition = Input.GetTouch(0).deltaPosition;
                    // Force grows with the finger's pixel movement since the last frame times
                    // speed. A 10-pixel drag with speed 2 pushes with a force of 20.
                    rb2d.AddForce(touchDeltaPosition * speed);
                }
            }
        }
        
    }
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("mob"))
        {
            other.gameObject.GetComponent<mob_script>().hit_mob();
        }
        if (other.gameObject.CompareTag("mob_exp"))
        {
            gameObject.SetActive(false);
            // The panel and ad countdown for death are handled in scene_control.death().
            scene_main_control_object.GetComponent<scene_control>().death();
        }
        if (other.gameObject.CompareTag("coin"))
        {
            coin++;
            other.gameObject.GetComponent<coin>().coin_play();
            coin_count_text.text = coin.ToString();
        }
        if (other.gameObject.CompareTag("pass"))
        {
            other.gameObject.SetActive(false);
            // This must run before show_pause(), so the panel opens in its level-passed form
            // rather than as a pause.
            scene_main_control_object.GetComponent<scene_control>().set_play_or_next_bool();
            scene_main_control_object.GetComponent<scene_control>().show_pause();
            gameObject.SetActive(false);
            scene_main_control_object.GetComponent<AudioSource>().Play();
            PlayerPrefs.SetInt("coin", PlayerPrefs.GetInt("coin", 0) + coin);
            // The build index saved here is later turned into the next scene to load by
            // canvas_script.play().
            PlayerPrefs.SetInt("level_count", SceneManager.GetActiveScene().buildIndex); 
        }
    }
    /// <summary>
    /// Called without an argument, this turns touch steering on.
    /// </summary>
    public void touch_input_bool(bool touch_switch = true)
    {
        if(touch_switch)
        {
            touch_input = true;
        }
        if(!touch_switch)
        {
            touch_input = false;
        }
    }
}
