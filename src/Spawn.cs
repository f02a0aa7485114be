using UnityEngine;

public class Spawn : MonoBehaviour
{
    public GameObject Enemy;
    public int spawnAmount;
    public Vector2 spawnRange;
    // Start is called before the first frame update
    void Start()
    {
    
       for(int i = 0; i < spawnAmount; i++) {
           var enemy = Instantiate(Enemy);
           // Translate works in the enemy's local space from the prefab's position: x in
           // 0..spawnRange.x, y within ±spawnRange.y.
           enemy.transform.Translate(Random.Range(0.0f,spawnRange.x), Random.Range(-spawnRange.y, spawnRange.y), 0);
       }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
