using UnityEngine;

public class EnemyGenerator : MonoBehaviour
{
    public GameObject Enemy;
    public int spawnAmount;
    public Vector2 spawnRange;
    // Start is called before the first frame update
    void Start()
    {
        // Each copy is offset around the prefab position; a spawnRange of (5,2) gives x within -5
        // to 5 and y within -2 to 2.
        for (int i = 0; i < spawnAmount; i++)
        {
            var enemyObject = Instantiate(Enemy);
            enemyObject.transform.Translate(Random.Range(-spawnRange.x, spawnRange.x), Random.Range(-spawnRange.y, spawnRange.y), 0);

        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
