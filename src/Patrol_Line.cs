/*
 * Moves an enemy back and forth between pointA and pointB in world space at speed units per
 * second. Each physics step takes one MoveTowards step toward the current target and switches
 * target on arrival. The movement halts while the Enemy's interruptPatrol is set.
 */
using System.Collections.Generic;
using UnityEngine;

public class Patrol_Line : MonoBehaviour
{
    [Header("Points")]
    public Vector2 pointA;
    public Vector2 pointB;

    [Header("Speeds")]
    public float speed;
    
    private List<Vector2> positions = new List<Vector2>();
    private int next;

    private Vector2 currentPosition;

    // Start is called before the first frame update
    void Start()
    {
        positions.Add(pointA);
        positions.Add(pointB);
        // The enemy starts heading for pointB from wherever it was placed, not from pointA.
        next = 1;
    }

    private void FixedUpdate()
    {
        currentPosition.x = this.transform.position.x;
        currentPosition.y = this.transform.position.y;

        if(gameObject.GetComponent<Enemy>().interruptPatrol == true)
        {
            return;
        }

        // MoveTowards lands on the target once it is within one step, so this equality is met on
        // arrival. Incrementing and wrapping then switches between index 1 and 0.
        if(currentPosition == positions[next])
        {
            next++;
            if(next >= positions.Count)
            {
                next = 0;
            }
        }
        // Assigning a Vector2 sets the position's z to 0.
        transform.position = Vector2.MoveTowards(currentPosition, positions[next], speed * Time.fixedDeltaTime);
    }
}
