/*
 * Moves an enemy around three world-space points, A, B and C, in a loop using one MoveTowards step
 * per physics tick. The movement stops whenever the Enemy's interruptPatrol flag is set.
 */
using System.Collections.Generic;
using UnityEngine;

public class Patrol_Triangle : MonoBehaviour
{
    [Header("Points")]
    public Vector2 pointA;
    public Vector2 pointB;
    public Vector2 pointC;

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
        // The first target is pointB, so the order from spawn is B, C, A, B and so on.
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

        // Arrival is exact because MoveTowards snaps onto a target within one step. next then
        // wraps from 2 back to 0.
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
