/*
 * Ammo pickup that turns yellow while the tagged player is within the PlayerController's reach.
 * Pressing E in range calls PickupGun on the object tagged GunHandler, plays its clip and destroys
 * itself.
 */
using UnityEngine;

[System.Serializable]
public class Target : MonoBehaviour
{
    GameObject player;
    GameObject gunhandler;
    SpriteRenderer sr;
    float playerDistance;
    float pReach;
    /// <summary>
    /// Index into GunHandler's list: 0 unarmed, 1 pistol, 2 shotgun, 3 rifle.
    /// </summary>
    public int gunType;
    public int ammoToAdd;
    Vector3 size;
    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        gunhandler = GameObject.FindGameObjectWithTag("GunHandler");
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
                gunhandler.GetComponent<GunHandler>().PickupGun(gunType, ammoToAdd);
                // PlayClipAtPoint uses its own temporary source, so the sound continues after
                // Destroy.
                AudioSource.PlayClipAtPoint(gameObject.GetComponent<AudioSource>().clip, transform.position);
                Destroy(gameObject);
                return;
            }
        } else {
            sr.color = Color.white;
        }
        
    }

    void FixedUpdate() {
        playerDistance = Vector3.Distance(gameObject.transform.position, player.transform.position);
    }
}
