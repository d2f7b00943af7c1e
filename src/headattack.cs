/*
 * Drives a fixed enemy head that fires bullets on a timer, shows its remaining hits as a count out
 * of 2, and fades away once that count reaches zero. Start resets the shared explisionforce.head
 * counter to 2. Each frame, Update starts fadeout once, checks for removal, refreshes the text and
 * advances the cur timer. In the scene with build index 7 all of this waits until
 * explisionforce.cucumbersum is at least 1; in other scenes it runs from the first frame. Once
 * head is 0 or below, checkdestroy hands over to destory and fadein, which bring alpha down until
 * the object is destroyed.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class headattack : MonoBehaviour
{
    Animator ani;
    public GameObject bullet;
    public GameObject attackpoint;
    public GameObject canvas;
    /// <summary>
    /// cur counts seconds since the last shot and T is the interval. With T = 3, a bullet spawns on
    /// the first frame after cur reaches 3 in which the attack state is actually playing.
    /// </summary>
    public float cur, T;
    public Text txt;
    /// <summary>
    /// alpha must start above 0.01, because destory destroys the object as soon as alpha is below
    /// that. alpha1 is the opacity that fadeout raises toward 1.
    /// </summary>
    public float alpha, alpha1;
    /// <summary>
    /// Each flag lets its coroutine start only once per instance.
    /// </summary>
    bool isfadein, isfadeout;
    /// <summary>
    /// Start resets this to false. While it stays false, the scene-7 branch turns canvas on again
    /// every frame once the enemy is active.
    /// </summary>
    public static bool isdisplay = false;
    void Start()
    {
        // Resetting head here gives each new instance 2 hits, whatever value an earlier instance
        // left.
        explisionforce.head = 2;
        isdisplay = false;
        if(SceneManager.GetActiveScene().buildIndex == 7)
        {
            canvas.SetActive(false);
        }
        txt.gameObject.SetActive(false);
        ani = GetComponent<Animator>();
    }

    void Update()
    {
        if (SceneManager.GetActiveScene().buildIndex == 7)
        {
            // loadscenetrigger sets cucumbersum to -1 when a door is entered, so this branch stays
            // idle until it rises to 1 or more.
            if (explisionforce.cucumbersum >= 1)
            {
                if(isdisplay == false)
                {
                    canvas.SetActive(true);
                }
                txt.gameObject.SetActive(true);
                // Started once; it applies alpha1 to the sprite as it climbs.
                if (!isfadeout)
                {
                    isfadeout = true;
                    StartCoroutine(fadeout());
                }
                checkdestroy();
                txt.text = explisionforce.head + " / 2";
                cur += Time.deltaTime;


                //タイマー
                if (cur >= T)
                {
                    ani.SetBool("attack", true);
                    if (ani.GetCurrentAnimatorStateInfo(0).IsName("attack"))
                    {
                        if (ani.GetCurrentAnimatorStateInfo(0).normalizedTime <= 1f)
                        {

                            Instantiate(bullet, attackpoint.transform.position, Quaternion.identity);
                            cur = 0;
                        }
                    }
                }
                else
                {
                    if (ani.GetCurrentAnimatorStateInfo(0).IsName("attack"))
                    {

                        if (ani.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1f)
                        {
                            ani.SetBool("attack", false);
                        }
                    }
                }




                // The hit bool is cleared after one full play of the hit clip, which also lets
                // checkdestroy go ahead.
                if (ani.GetCurrentAnimatorStateInfo(0).IsName("hit"))
                {

                    if (ani.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1f)
                    {
                        ani.SetBool("hit", false);
                    }
                }
            }
        }
        else
        {
            txt.gameObject.SetActive(true);
            if (!isfadeout)
            {
                isfadeout = true;
                StartCoroutine(fadeout());
            }
            checkdestroy();
            txt.text = explisionforce.head + " / 2";
            cur += Time.deltaTime;


            //タイマー
            if (cur >= T)
            {
                ani.SetBool("attack", true);
                if (ani.GetCurrentAnimatorStateInfo(0).IsName("attack"))
                {
                    if (ani.GetCurrentAnimatorStateInfo(0).normalizedTime <= 1f)
                    {

                        Instantiate(bullet, attackpoint.transform.position, Quaternion.identity);
                        cur = 0;
                    }
                }
            }
            else
            {
                if (ani.GetCurrentAnimatorStateInfo(0).IsName("attack"))
                {

                    if (ani.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1f)
                    {
                        ani.SetBool("attack", false);
                    }
                }
            }





            if (ani.GetCurrentAnimatorStateInfo(0).IsName("hit"))
            {

                if (ani.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1f)
                {
                    ani.SetBool("hit", false);
                }
            }
        }
    }


    /// <summary>
    /// Spawns one bullet at attackpoint apart from the timer, without resetting cur.
    /// </summary>
    public void generate()
    {
        Instantiate(bullet, attackpoint.transform.position, Quaternion.identity);
    }

    /// <summary>
    /// Removal waits for any running hit animation to finish. After that, it runs every frame while
    /// head is 0 or below and calls destory each time.
    /// </summary>
    void checkdestroy()
    {
        if(explisionforce.head <= 0)
        {
            if (!ani.GetCurrentAnimatorStateInfo(0).IsName("hit"))
            {
                destory();
            }
        }
    }

    /// <summary>
    /// This only lowers the field, by half of each frame's deltaTime, so going from 1 to 0 takes
    /// about 2 seconds. destory is what copies alpha to the sprite each frame.
    /// </summary>
    IEnumerator fadein()
    {

        gameObject.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, alpha);

        while (alpha >0)
        {
            Debug.Log(alpha);
            alpha -= Time.deltaTime / 2f;
            yield return new WaitForSeconds(0f);
        }



    }

    /// <summary>
    /// alpha1 rises by half of deltaTime per frame, so from 0 it reaches 1 in about 2 seconds.
    /// WaitForSeconds(0) resumes on the next frame.
    /// </summary>
    IEnumerator fadeout()
    {


        gameObject.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, alpha1);


        while (alpha1 <1)
        {
            Debug.Log(alpha1);
            alpha1 += Time.deltaTime / 2f;
            gameObject.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, alpha1);
            yield return new WaitForSeconds(0f);
        }


    }



    /// <summary>
    /// Runs every frame while head &lt;= 0. It applies alpha, starts fadein on the first call only,
    /// and destroys the object once alpha drops below 0.01.
    /// </summary>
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
}
