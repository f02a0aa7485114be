using UnityEngine;

public class TheBossCaresAboutMe : MonoBehaviour
{
    BossScene bossScene;
    // Awake runs when the minion is created, so one destroyed before its first frame is counted too.
    void Awake()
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
