using UnityEngine;

public class help_sprite : MonoBehaviour
{
    float timer = 4f;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Uses scaled time, so after 4 seconds of play the sprite hides itself.
        timer -= Time.deltaTime;
        if (timer <= 0)
        {
            gameObject.SetActive(false);
        }
    }
}
