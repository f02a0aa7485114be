/*
 * Chases the player on sight. Each frame it casts a ray toward the player, up to range, against
 * layerMask. If the first hit is the player, it sets the Enemy's interruptPatrol, which halts the
 * patrol scripts. It then moves toward the player at speed units per second. Nothing here clears
 * interruptPatrol, so the patrol stays stopped after the first sighting.
 */
using UnityEngine;

public class Imp_ChasePlayerOnLOS : MonoBehaviour
{
    public float range;
    public float speed;

    private GameObject player;
    Vector2 direction;
    public LayerMask layerMask;

    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
    }

    // Update is called once per frame
    void Update()
    {
        Vector2 playerPos = player.transform.position;
        direction = playerPos - (Vector2)transform.position;

        // The ray stops at the first collider in layerMask, so a blocking object on a masked layer
        // hides the player.
        RaycastHit2D hitInfo = Physics2D.Raycast(transform.position, direction, range, layerMask);
        if (hitInfo)
        {
            if (hitInfo.collider.gameObject.tag == "Player")
            {
                if (gameObject.GetComponent<Enemy>().interruptPatrol == false)
                {
                    gameObject.GetComponent<Enemy>().interruptPatrol = true;
                }
                gameObject.transform.position = Vector2.MoveTowards(transform.position, player.transform.position, speed * Time.deltaTime);
            }
        }

    }
}
