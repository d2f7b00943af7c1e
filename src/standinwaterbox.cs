using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class standinwaterbox : MonoBehaviour
{
    public Transform ground;
    public float alpha;
    public float alpha1;
    public float t;
    public float cur;
    public List<GameObject> Box = new List<GameObject>();
    GameObject player;
    Collider2D col;
    private bool ispick;
    private bool ispick1;
    private GameObject fadebox;
    void Start()
    {
        ispick = false;
        ispick1 = false;
        col = GetComponent<Collider2D>();
        cur = 0;
        alpha = 1f;
        alpha1 = 0;
    }
    /// <summary>
    /// Alpha is set on the sprite at the start and at each step while box is still the one being
    /// faded; check() compares the field against 0.1.
    /// </summary>
    private IEnumerator fadein(GameObject box)
    {
        box.gameObject.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, alpha);
        while (alpha > 0 && fadebox == box)
        {
            alpha -= Time.deltaTime;
            box.gameObject.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, alpha);
            yield return new WaitForSeconds(0.0f);
        }
    }
    private IEnumerator fadeout(GameObject box)
    {
        box.gameObject.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, alpha1);
        while (alpha1 < 1)
        {
            alpha1 += Time.deltaTime / 2.0f;
            yield return new WaitForSeconds(0.0f);
        }
        alpha = 1f;
    }

    void Update()
    {
        check();
    }
    private void check()
    {
        // The small 0.25 radius detects a water box directly under the ground point; the 1-unit
        // "UI" check suspends all handling while something on that layer is near.
        var _collider = Physics2D.OverlapCircle(ground.position, 0.25f, LayerMask.GetMask("waterbox"));
        var nearui = Physics2D.OverlapCircle(ground.position, 1f, LayerMask.GetMask("UI"));
        if (nearui == null)
        {
            if (_collider != null)
            {
                ispick1 = false;
                alpha1 = 0f;
                // ispick and the last-box check keep the box from being added again each frame while
                // the player stays on it; a box stepped onto from another one becomes the last.
                if (ispick == false || Box[Box.Count - 1] != _collider.gameObject)
                {

                    ispick = true;
                    Box.Remove(_collider.gameObject);
                    Box.Add(_collider.gameObject);
                }
                cur += Time.deltaTime;
                // After t seconds on a box, the collider is turned off once alpha drops under 0.1,
                // and the last box's fade is started once after that.
                if (cur >= t)
                {
                    if (Mathf.Abs(alpha) < 0.1f)
                    {


                        col.enabled = false;
                    }
                    else
                    {

                        col.enabled = true;
                    }
                    // Only the most recently added box is faded.
                    if (fadebox != Box[Box.Count - 1])
                    {
                        fadebox = Box[Box.Count - 1];
                        StartCoroutine(fadein(Box[Box.Count - 1].gameObject));
                    }
                }

            }
            else
            {
                // Leaving the water resets the timer, alpha and box list and ends the fade, so the
                // next box starts fresh.
                col.enabled = true;
                fadebox = null;
                ispick = false;
                cur = 0;
                alpha = 1f;
                Box.Clear();
            }
        }
    }
    private void ignore(GameObject box)
    {
        if (Mathf.Abs(alpha) < 0.1f)
            Physics2D.IgnoreCollision(col, box.GetComponent<Collider2D>(), true);
        else
            Physics2D.IgnoreCollision(col, box.GetComponent<Collider2D>(), false);
    }
    
}
