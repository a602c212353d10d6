/*
 * Runs a delayed, one-time explosion on a mob. hit_mob() plays a sound, takes the Animator and
 * starts a 0.3 s countdown. When it ends, Update fires the "exp" trigger and turns on two child
 * objects. Child 0 is hidden again 0.1 s later and child 1 stays on, so the child order matters.
 */
using UnityEngine;

public class mob_script : MonoBehaviour
{
    public AudioSource audio_1;
    float timer = 0.3f;
    float exp_sprite_timer = 0.1f;
    Animator animator;
    bool timer_bool = false;
    bool exp_sprite_bool = false;
    /// <summary>
    /// Cleared on the first hit so later contacts don't restart the sound or timers.
    /// </summary>
    bool count_hit_mob = true;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if(timer_bool)
        {
            timer -= Time.deltaTime;
            if (timer < 0)
            {
                // animator is only assigned in hit_mob(), which is why this is reached only after
                // timer_bool has been set there.
                animator.SetTrigger("exp");
                GameObject exp_sprite = transform.GetChild(0).gameObject;
                GameObject active_exp_sprite = transform.GetChild(1).gameObject;
                exp_sprite.SetActive(true);
                exp_sprite_bool = true;
                active_exp_sprite.SetActive(true);
                timer_bool = false;
            }
        }
        if(exp_sprite_bool)
        {
            exp_sprite_timer -= Time.deltaTime;
            // Once this timer runs out, child 0 is set inactive again on every later frame,
            // because exp_sprite_bool is never cleared.
            if (exp_sprite_timer < 0)
            {
                GameObject exp_sprite = transform.GetChild(0).gameObject;
                exp_sprite.SetActive(false);
            }
        }
    }
    public void hit_mob()
    {
        if(count_hit_mob)
        {
            audio_1.Play();
            animator = GetComponent<Animator>();
            timer_bool = true;
            count_hit_mob = false;
        }
        
    }
}
