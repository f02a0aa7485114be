/*
 * Shows the current weapon state on this object's TMP_Text every frame. It asks the object tagged
 * GunHandler for the gun name and ammo. A null name shows a placeholder, "unarmed" shows UNARMED,
 * and any other name shows the upper-cased name above the count.
 */
using UnityEngine;
using TMPro;

public class AmmoCounter : MonoBehaviour
{
    private GameObject gunHandler;



    void Start()
    {
        gunHandler = GameObject.FindGameObjectWithTag("GunHandler");
    }

    void Update()
    {
        string gname = gunHandler.GetComponent<GunHandler>().GetCurrentGunName();
        int ammo = gunHandler.GetComponent<GunHandler>().GetCurrentAmmo();

        if (gname == null)
        {
            gameObject.GetComponent<TMP_Text>().text =
                "unknowngun\n";
        }
        else
        {
            if (gname == "unarmed")
            {
                gameObject.GetComponent<TMP_Text>().text =
                "UNARMED\n";
            }
            else
            {
                // For example, the name "pistol" with 12 rounds renders as "PISTOL:" on one line
                // and "12" on the next.
                gameObject.GetComponent<TMP_Text>().text =
                string.Format("{0}:\n{1}", gname.ToUpper(), ammo);
            }

            
        }

    }
}
