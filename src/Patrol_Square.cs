/*
 * Moves an enemy around four world-space corners, A, B, C and D, in a loop at speed units per
 * second, one MoveTowards step per physics tick. The enemy holds still while the Enemy's
 * interruptPatrol is set.
 */
using System.Collections.Generic;
using UnityEngine;

public class Patrol_Square : MonoBehaviour
{
    [Header("Points")]
    public Vector2 pointA;
    public Vector2 pointB;
    public Vector2 pointC;
    public Vector2 pointD;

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
        positions.Add(pointC);
        positions.Add(pointD);
        // The first target is pointB, so the loop runs B, C, D, A, B and so on from the spawn
        // point.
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

        // On arrival, next advances, and after index 3 (pointD) it wraps to 0 (pointA). For
        // example, at speed 2 with a 0.02 s fixed step, each tick moves 0.04 units.
        if(currentPosition == positions[next])
        {
            next++;
            if(next >= positions.Count)
            {
                next = 0;
            }
        }
        transform.position = Vector2.MoveTowards(currentPosition, positions[next], speed * Time.fixedDeltaTime);
    }
}
