/*
 * Health pickup that turns yellow while the tagged player is within the PlayerController's reach.
 * Pressing E in range adds healthToAdd to hp, plays its clip and destroys itself.
 */
using UnityEngine;

public class HealthPack : MonoBehaviour
{
    GameObject player;
    SpriteRenderer sr;
    float playerDistance;
    float pReach;
    public int healthToAdd;
    Vector3 size;
    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        sr = GetComponent<SpriteRenderer>();
        size = sr.bounds.size;
    }


    // Update is called once per frame
    void Update()
    {
        pReach = player.GetComponent<PlayerController>().reach;
        if(playerDistance < pReach) {
            sr.color = Color.yellow;
            if(Input.GetKey(KeyCode.E)) {
                player.GetComponent<PlayerController>().hp += healthToAdd;
                AudioSource.PlayClipAtPoint(gameObject.GetComponent<AudioSource>().clip, transform.position);
                Destroy(gameObject);
                return;
            }
        } else {
            sr.color = Color.white;
        }
        
    }

    void FixedUpdate() {
        // Distance is updated per physics step; until the first FixedUpdate it is 0, which counts
        // as in range.
        playerDistance = Vector3.Distance(gameObject.transform.position, player.transform.position);
    }
}
