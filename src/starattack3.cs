using System.Collections.Generic;
using UnityEngine;

public class starattack3 : MonoBehaviour
{
    public static List<GameObject> enemy = new List<GameObject>();
    public int r;
    public int a;
    public int b;
    public static bool isempty;
    Collider2D[] e;
    // Start is called before the first frame update
    void Start()
    {
        // r is drawn from [a, b), an integer range with b excluded. It chooses which collider
        // index to queue when two or three are found.
        r = Random.Range(a,b);

        enemy.Clear();
        isempty = true;
    }

    // Update is called once per frame
    void Update()
    {
        e = Physics2D.OverlapCircleAll(transform.position, 100, LayerMask.GetMask("Water"));
        if (e.Length == 0)
        {
            isempty = true;
        }
        else
        {
            isempty = false;
        }
        // With two colliders, r == 3 falls back to index 0, because index 2 does not exist.
        if (e.Length == 2)
        {
            if (r==1)
            {
                if (!enemy.Contains(e[0].gameObject)) enemy.Add(e[0].gameObject);
            }
            if (r == 2)
            {
                if (!enemy.Contains(e[1].gameObject)) enemy.Add(e[1].gameObject);
            }
            if (r == 3)
            {
                if (!enemy.Contains(e[0].gameObject)) enemy.Add(e[0].gameObject);
            }
            
        }
        else if (e.Length == 3)
        {
            if (r == 1)
            {
                if (!enemy.Contains(e[0].gameObject)) enemy.Add(e[0].gameObject);
            }
            if (r == 2)
            {
                if (!enemy.Contains(e[1].gameObject)) enemy.Add(e[1].gameObject);
            }
            if (r == 3)
            {
                if (!enemy.Contains(e[2].gameObject)) enemy.Add(e[2].gameObject);
            }
           
        }
        else if (e.Length > 0)
        {
            if (!enemy.Contains(e[0].gameObject)) enemy.Add(e[0].gameObject);

        }
    }
}
