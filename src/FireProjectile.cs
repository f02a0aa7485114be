/*
 * Flies a damaging enemy shot. On spawn it turns its up axis toward the player, schedules removal
 * after 10 s and stops layer 8 colliding with layers 8, 0 and 7. On contact it ignores bullets and
 * hurts and flickers the player if hit. In every other case it leaves a 0.4 s impact effect and
 * destroys itself.
 */
using UnityEngine;

public class FireProjectile : MonoBehaviour
{

    public int dmg;
    GameObject target;

    public float speed;
    Rigidbody2D fireRB;
    public GameObject hitEffect;
    // Start is called before the first frame update
    void Start()
    {
        target = GameObject.FindGameObjectWithTag("Player");
        Vector2 moveDir = (Vector2)target.transform.position - (Vector2)transform.position;
        // Only the facing is set here; the motion comes from the force added by the shooter's
        // Shoot after Instantiate.
        transform.up = moveDir;
        Destroy(gameObject, 10f);
        // These are global physics settings, and each new projectile sets them again.
        Physics2D.IgnoreLayerCollision(8, 8);
        Physics2D.IgnoreLayerCollision(8, 0);
        Physics2D.IgnoreLayerCollision(8, 7);

    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Bullet")
        {
            return;
        }

        if (collision.gameObject.tag == "Player")
        {
            GameObject player = collision.gameObject;
            player.GetComponent<PlayerController>().hp -= dmg;
            player.GetComponent<PlayerController>().DamageFlicker();
        }
        GameObject impact = Instantiate(hitEffect, transform.position, transform.rotation);
        Destroy(impact, 0.4f);
        Destroy(gameObject);
    }


}
