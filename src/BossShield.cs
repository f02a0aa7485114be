/*
 * Blocks player bullets around the boss. Each bullet that hits it is destroyed, leaving a dissolve
 * effect and a sound at the contact point. Break fires the same "break" animator trigger that
 * BossScene.Stage3 sets, and RemoteDetonation removes the shield object.
 */
using UnityEngine;

public class BossShield : MonoBehaviour
{
    public GameObject DissolveEffect;
    private Animator anim;
    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void Break()
    {
        anim.SetTrigger("break");
    }

    public void RemoteDetonation()
    {
        Destroy(gameObject);
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Bullet")
        {
            GameObject DissolveThing = Instantiate(DissolveEffect, collision.gameObject.transform.position, Quaternion.identity);
            AudioSource.PlayClipAtPoint(this.GetComponent<AudioSource>().clip, collision.transform.position);



            Destroy(collision.gameObject);
            // The dissolve effect is removed after 1 s, regardless of how long its animation runs.
            Destroy(DissolveThing, 1f);
        }
        
    }
}
