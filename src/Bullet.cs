/*
 * Carries a player shot's damage, set by GunController before launch. On any hit other than the
 * Player object or another bullet, it damages a non-invincible enemy. It then leaves a 0.4 s
 * impact effect, plays its clip and destroys itself. Unhit bullets vanish after 10 s.
 */
using UnityEngine;

public class Bullet : MonoBehaviour
{
    public int damage;
    public GameObject hitEffect;
    private AudioSource[] audioSources;

    // Start is called before the first frame update
    void Start()
    {
        Destroy(gameObject, 10f);
        audioSources = GetComponents<AudioSource>();

    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        // This test matches the object's name, while the other checks here use tags.
        if (collision.gameObject.name == "Player")
        {
            return;
        }

        if (collision.gameObject.tag == "Bullet")
        {
            return;
        }

        if (collision.gameObject.tag == "Enemy")
        {
            // Returning here skips the impact effect and the Destroy, so the bullet stays in play
            // after touching an invincible enemy.
            if (collision.gameObject.GetComponent<Enemy>().invincible)
            {
                return;
            }

            GameObject enemy = collision.gameObject;
            enemy.GetComponent<Enemy>().hp -= damage;
            enemy.GetComponent<Enemy>().DamageFlicker();
            // For example, an enemy with 5 hp hit for 5 drops to 0 and Die is called; Die itself
            // spares the boss.
            if (enemy.GetComponent<Enemy>().hp <= 0)
            {
                enemy.GetComponent<Enemy>().Die();
            }
        }
        GameObject impact = Instantiate(hitEffect, transform.position, Quaternion.identity);
        AudioSource.PlayClipAtPoint(GetComponent<AudioSource>().clip, transform.position);
        Destroy(impact, 0.4f);
        Destroy(gameObject);
    }
}
