using UnityEngine;

public class Checkpoint : MonoBehaviour
{
    // Start is called before the first frame update
    private Vector3 respawnPoint;    
    public GameObject fallDetector;
    void Start()
    {
        respawnPoint = transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// This must sit on the player: a fall detector sends it back to the last saved point, and a
    /// checkpoint saves the current position.
    /// </summary>
    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "FallDetector")
        {
            transform.position = respawnPoint;
        }
        else if (collision.tag == "Checkpoint")
        {
            respawnPoint = transform.position;
        }
    }
}
