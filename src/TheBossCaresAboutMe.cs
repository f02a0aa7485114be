using UnityEngine;

public class TheBossCaresAboutMe : MonoBehaviour
{
    BossScene bossScene;
    // Start is called before the first frame update
    void Start()
    {
        bossScene = GameObject.FindGameObjectWithTag("BossSceneManager").GetComponent<BossScene>();
    }

    void OnDestroy()
    {
        // Every destroyed minion adds one to the count that drives the boss stages, including
        // destruction caused by unloading the scene.
        bossScene.minionsKilled++;
        
    }
}
