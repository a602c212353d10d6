using UnityEngine;

public class coin : MonoBehaviour
{
    public AudioSource coin_1;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void coin_play()
    {
        coin_1.Play();
        // Hiding the coin and disabling its collider stop it from being collected again while the
        // sound plays.
        GetComponent<Renderer>().enabled = false;
        GetComponent<Collider2D>().enabled = false;
        // Destruction waits for the clip length so the sound can finish.
        Destroy(gameObject, coin_1.clip.length);
    }
}
