using UnityEngine;

public class HealthCounter : MonoBehaviour
{
    // Start is called before the first frame update
    PlayerController playerController;
    void Start()
    {
        playerController = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>();
    }

    // Update is called once per frame
    void Update()
    {
        // Rewrites the label every frame so healing, damage and debug changes show at once.
        gameObject.GetComponent<TMPro.TMP_Text>().text = string.Format("Health:\n{0}", playerController.hp);
        
    }
}
