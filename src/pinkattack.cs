/*
 * Controls a pink enemy. While it sees the player it turns toward them and fires bullets; it also
 * turns toward objects on the enemy layer nearby and eats them. The shared explisionforce.pink
 * counter starts at -1 and is shown as hits remaining out of 3. When it reaches 2, the enemy fades
 * out and is destroyed. Update refreshes the text, handles the dead flag, attacks only when
 * nothing is near and then runs eat, so a change to isnear takes effect on the next frame.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class pinkattack : MonoBehaviour
{
    public Transform a, b;
    SpriteRenderer sp;
    public GameObject player;
    Animator ani;
    float cur;
    float alpha;
    bool isfadein;
    bool isdead;
    public GameObject bullet;
    private bool isnear;
    public Text txt;
    private void Start()
    {
        explisionforce.ispink = true;
        explisionforce.pink = -1;
        isnear = false;
        cur = 0;
        alpha = 1f;
        ani = GetComponent<Animator>();
        sp = GetComponent<SpriteRenderer>();
    }
    private void Update()
    {


        // pink -1 shows 3 / 3, 0 shows 2 / 3, and 2 shows 0 / 3, which is also when destory
        // starts.
        txt.text = (2 - explisionforce.pink) +" / 3";

        checkdead();
        if (!isnear)
        {
            attack();
        }

        eat();

        if (explisionforce.pink == 2)
        {
            // This is called every frame once pink is 2. isfadein lets the fade coroutine start
            // once, and destory copies alpha to the sprite each frame.
            destory();
        }



    }

    IEnumerator fadein()
    {

        gameObject.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, alpha);

        while (alpha > 0)
        {
            // Alpha falls by half of deltaTime per frame, so going from 1 to 0 takes about 2
            // seconds.
            alpha -= Time.deltaTime / 2f;
            yield return new WaitForSeconds(0f);
        }


    }

    void destory()
    {
        gameObject.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, alpha);
        if (alpha - 0 < 0.01f)
        {
            Destroy(gameObject);
        }
        if (!isfadein)
        {
            isfadein = true;
            StartCoroutine(fadein());
        }
    }

    /// <summary>
    /// Fires from the side the sprite faces: b when flipped, a otherwise. cur grows only while born
    /// is called, and a bullet spawns after each 2 seconds of that time. The attack bool is true
    /// just on the frame the bullet spawns.
    /// </summary>
    void born()
    {
        if (sp.flipX)
        {

            cur += Time.deltaTime;

            if (cur >= 2)
            {
                ani.SetBool("attack", true);

                Instantiate(bullet, b.position, Quaternion.identity);
                cur = 0;
            }
            else
            {
                ani.SetBool("attack", false);
            }

        }
        else
        {

            cur += Time.deltaTime;
            if (cur >= 2)
            {
                ani.SetBool("attack", true);
                Instantiate(bullet, a.position, Quaternion.identity);
                cur = 0;

            }
            else
            {
                ani.SetBool("attack", false);
            }
        }
    }


    /// <summary>
    /// Destroys the collider on the enemy layer found within 1 unit. position moves such a collider
    /// onto this enemy.
    /// </summary>
    public void eatbomb()
    {
        Destroy(Physics2D.OverlapCircle(transform.position, 1f, LayerMask.GetMask("enemy")).gameObject);
    }

    public void position()
    {
        Physics2D.OverlapCircle(transform.position, 1f, LayerMask.GetMask("enemy")).transform.position = transform.position;
    }

    /// <summary>
    /// A collider on the enemy layer within 1 unit sets isnear, which suspends attack, plays eat
    /// and turns the sprite toward it. With none nearby, the attack path resumes.
    /// </summary>
    void eat()
    {
        var target = Physics2D.OverlapCircle(transform.position, 1f, LayerMask.GetMask("enemy"));
 

        if (target != null)
        {

            isnear = true;
            ani.SetBool("eat", true);
            if (target.gameObject.transform.position.x > transform.position.x)
            {
                sp.flipX = true;
            }
            else
            {
                sp.flipX = false;
            }

        }
        else
        {
            isnear = false;
            ani.SetBool("eat", false);

        }

    }
    void checkdead()
    {
        if (ani.GetBool("dead"))
        {
            // One coroutine starts while "dead" is set. It clears the flag after 2 seconds.
            if (!isdead)
            {
                isdead = true;
                StartCoroutine(dead());
            }
        }
    }
    IEnumerator dead()
    {
        yield return new WaitForSeconds(2);
        ani.SetBool("dead", false);
        isdead = false;
        // ispink is set back to true after the 2-second pause, as Start also does.
        explisionforce.ispink = true;
    }

    /// <summary>
    /// Faces the player, then casts 7.5 units left from a and right from b on the player layer. The
    /// right ray counts only when the left ray hits nothing. If neither hits, the attack bool is
    /// cleared.
    /// </summary>
    void attack()
    {

        if (player.transform.position.x > transform.position.x)
        {
            sp.flipX = true;
        }
        else
        {
            sp.flipX = false;

        }
        RaycastHit2D left = Physics2D.Raycast(a.position, Vector2.left, 7.5f, LayerMask.GetMask("player"));

        RaycastHit2D right = Physics2D.Raycast(b.position, Vector2.right, 7.5f, LayerMask.GetMask("player"));


        if (left.collider != null)
        {
            if (left.collider.gameObject.tag == "player")
            {

                born();
            }
        }
        else
        {

            if (right.collider != null)
            {
                if (right.collider.gameObject.tag == "player")
                {

                    born();
                }
            }
            else
            {
                Debug.Log("no");
                ani.SetBool("attack", false);

            }

        }
    }
}
