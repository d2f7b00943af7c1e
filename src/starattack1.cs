/*
 * Fills the static enemy list that starattack2 reads. Each frame it gathers Water-layer colliders
 * within 100 units, and for each of five tags it appends the object when that tag's static isblood
 * flag is set, clearing the flag right after. isempty records only whether anything was in range.
 * Start clears the list, because as a static field it would otherwise keep entries from earlier
 * instances.
 */
using System.Collections.Generic;
using UnityEngine;

public class starattack1 : MonoBehaviour
{
    public static List<GameObject> enemy=new List<GameObject>();
    public static bool isempty;
    Collider2D[] inrange;
    // Start is called before the first frame update
    void Start()
    {
        isempty = true;
        enemy.Clear();
    }

    // Update is called once per frame
    void Update()
    {
        inrange = Physics2D.OverlapCircleAll(transform.position, 100, LayerMask.GetMask("Water"));
        if(inrange.Length == 0)
        {
            isempty = true;
        }
        else
        {
            isempty = false;
        }
        // The loop variable shadows the static field, so adds name starattack1.enemy explicitly.
        // Because each flag is cleared after one add, a second object with the same tag waits
        // until its flag is set again.
        foreach (Collider2D enemy in inrange)
        {
            if (enemy.gameObject.tag == "cucumber")
            {
                if (cucumber.isblood == true)
                {
                    starattack1.enemy.Add(enemy.gameObject);
                    cucumber.isblood = false;
                }
            }
            if (enemy.gameObject.tag == "bald")
            {
                if (Bald.isblood == true)
                {
                    starattack1.enemy.Add(enemy.gameObject);
                    Bald.isblood = false;
                }
            }
            if (enemy.gameObject.tag == "capatin")
            {
                if (capatin.isblood == true)
                {
                    starattack1.enemy.Add(enemy.gameObject);
                    capatin.isblood = false;
                }
            }
            if (enemy.gameObject.tag == "guy")
            {
                if (GUY.isblood == true)
                {
                    starattack1.enemy.Add(enemy.gameObject);
                    GUY.isblood = false;
                }
            }
            if (enemy.gameObject.tag == "whale")
            {
                if (whale.isblood == true)
                {
                    starattack1.enemy.Add(enemy.gameObject);
                    whale.isblood = false;
                }
            }
        }
    }
}
