/*
 * Runs the home screen: it shows the saved coin total and decides from saved values whether the
 * "pass" layer is visible. play() uses that decision to pick the next scene. Progress comes from
 * values that player and scene_control write when a level is passed.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class canvas_script : MonoBehaviour
{
    public Text coin_count_text;
    public GameObject pass_layer;
    private bool pass_layer_bool;
    public int max_scene_count;
    // Start is called before the first frame update
    void Start()
    {
        coin_count_text.text = PlayerPrefs.GetInt("coin", 0).ToString();
        // The layer shows if the all-levels-passed flag is set, or if the stored level index has
        // reached the last level.
        if (PlayerPrefs.GetInt("pass_level", 0) == 1)
        {
            pass_layer.SetActive(true);
            pass_layer_bool = true;
        }
        else
        {
            // For example, with max_scene_count 8, a stored level_count of 9 shows the layer.
            if (max_scene_count + 1 == PlayerPrefs.GetInt("level_count", 2))
            {
                pass_layer.SetActive(true);
                pass_layer_bool = true;
            }
            else
            {
                pass_layer.SetActive(false);
                pass_layer_bool = false;
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
    }
    public void play()
    {
        if (pass_layer_bool)
        {
            // Clear the flag so the next visit to this screen uses the stored level again.
            PlayerPrefs.SetInt("pass_level", 0);
            SceneManager.LoadScene(2);

        }
        else
        {
            // level_count holds the build index of the last passed scene, so adding one opens the
            // next. With nothing stored, this loads scene 2.
            SceneManager.LoadScene(PlayerPrefs.GetInt("level_count", 1)+1);
        }
    }
}
