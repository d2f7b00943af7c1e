/*
 * Moves the object back and forth along x between points a and b at speed units per second. Within
 * 0.5 of a it heads for b with the sprite flipped; within 0.5 of b it heads back to a.
 */
using UnityEngine;

public class partol : MonoBehaviour
{
    public Transform a, b, current;
    public float speed;
    private void Start()
    {
        current = a;

    }


    private void Update()
    {
        Partol();

    }

    void Partol()
    {
        if(Vector3.Distance(transform.position, a.position) < 0.5f)
        {
            current = b;
            gameObject.GetComponent<SpriteRenderer>().flipX = true;
        }
        if (Vector3.Distance(transform.position, b.position) < 0.5f)
        {
            current = a;
            gameObject.GetComponent<SpriteRenderer>().flipX = false;
        }

        // Only the target's x is used, with the object's own y and z set to 0, so the path stays
        // horizontal even when a and b differ in height.
        transform.position = Vector3.MoveTowards(transform.position, new Vector3(current.transform.position.x, transform.position.y,0), speed * Time.deltaTime);


    }


}
