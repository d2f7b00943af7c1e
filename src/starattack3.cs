/*
 * Chooses the targets starattack chases. Start draws r from a to b, excluding b as integer
 * Random.Range does. Each frame, Update scans Water-layer colliders within 100 units and appends
 * one of them to the static enemy list unless it is already there. isempty records only whether
 * anything is in range.
 */
using System.Collections.Generic;
using UnityEngine;

public class starattack3 : MonoBehaviour
{
    public static List<GameObject> enemy = new List<GameObject>();
    public int r;
    public int a;
    public int b;
    public static bool isempty;
    Collider2D[] inrange;
    // Start is called before the first frame update
    void Start()
    {
        r = Random.Range(a,b);

        enemy.Clear();
        isempty = true;
    }

    // Update is called once per frame
    void Update()
    {
        inrange = Physics2D.OverlapCircleAll(transform.position, 100, LayerMask.GetMask("Water"));
        if (inrange.Length == 0)
        {
            isempty = true;
        }
        else
        {
            isempty = false;
        }
        // With two in range, r of 1 or 3 takes index 0 and r of 2 takes index 1. With three in
        // range, r picks index r - 1. Any other nonzero count takes index 0. With two or three in
        // range, an r outside 1 to 3 adds nothing.
        if (inrange.Length == 2)
        {
            if (r==1)
            {
                if (!enemy.Contains(inrange[0].gameObject)) enemy.Add(inrange[0].gameObject);
            }
            if (r == 2)
            {
                if (!enemy.Contains(inrange[1].gameObject)) enemy.Add(inrange[1].gameObject);
            }
            if (r == 3)
            {
                if (!enemy.Contains(inrange[0].gameObject)) enemy.Add(inrange[0].gameObject);
            }
            
        }
        else if (inrange.Length == 3)
        {
            if (r == 1)
            {
                if (!enemy.Contains(inrange[0].gameObject)) enemy.Add(inrange[0].gameObject);
            }
            if (r == 2)
            {
                if (!enemy.Contains(inrange[1].gameObject)) enemy.Add(inrange[1].gameObject);
            }
            if (r == 3)
            {
                if (!enemy.Contains(inrange[2].gameObject)) enemy.Add(inrange[2].gameObject);
            }
           
        }
        else if (inrange.Length > 0)
        {
            if (!enemy.Contains(inrange[0].gameObject)) enemy.Add(inrange[0].gameObject);

        }
    }
}
