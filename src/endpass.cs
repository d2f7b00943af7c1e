/*
 * Runs the ending. Once no "point" layer colliders remain within 100 units, timed steps show
 * canvas, make glight glisten and let the book slide to bookend. On arrival the camera shakes and
 * canvas1 shows. Touching the book then plays winaudio and starts the win sequence, which loads
 * the scene named "win". The flags ischeck, ischeck1 and ischeck2 let each coroutine start only
 * once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class endpass : MonoBehaviour
{
    public GameObject book,canvas,canvas1,canvas2,glight,lizi,win,green;
    public Transform bookend;
     bool isnone,ismove,iscanpick;
    public float speed;
    bool ischeck = true, ischeck1 = true,ischeck2=true;
    public AudioSource winaudio, greenmusic;
   void check()
    {
        if(isnone&&ischeck)
        {
            StartCoroutine(bookdelay());
        }
    }
    void checkenemy()
    {
        // isnone is never reset, so once the area is clear it stays set.
        if (Physics2D.OverlapCircleAll(transform.position, 100f, LayerMask.GetMask("point")).Length == 0)
        {
            isnone = true;
            return;
        }
    }
    // Update is called once per frame
    void Update()
    {
        checkenemy();
        check();
        bookdown();
        pickbook();
    }
    IEnumerator bookdelay()
    {
        // Cleared before the first wait so check() starts no second sequence during the 16
        // seconds.
        ischeck = false;
        yield return new WaitForSeconds(4);
        canvas.SetActive(true);
        yield return new WaitForSeconds(10);
        canvas.SetActive(false);
        yield return new WaitForSeconds(2);
        glight.GetComponent<Animator>().SetBool("glisten", true);
        ismove = true;
        // Find returns only active objects, so these names must match exactly and the objects must
        // still be active.
        GameObject.Find("Point Light 2D (7)").SetActive(false);
        GameObject.Find("Point Light 2D (6)").SetActive(false);
        GameObject.Find("1 (2)").SetActive(false);
        GameObject.Find("1 (3)").SetActive(false);
    }
    IEnumerator canvasdelay()
    {
        // Cleared first so the book's arrival starts this sequence only once.
        ischeck1 = false;
        CameraShake.isshakeCamera = true;
        lizi.gameObject.SetActive(true);
        yield return new WaitForSeconds(2);
        canvas1.SetActive(true);
        // canvas1 stays up for 6 seconds, and pickup becomes possible only after falsecanvas runs.
        Invoke("falsecanvas", 6);
    }
    IEnumerator greendelay()
    {
        ischeck2 = false;
        win.gameObject.SetActive(true);
        canvas2.SetActive(true);
        yield return new WaitForSeconds(6);
        win.SetActive(false);
        canvas2.SetActive(false);
        yield return new WaitForSeconds(2);
        green.gameObject.SetActive(true);
        glight.GetComponent<Animator>().SetBool("glisten", false);
        yield return new WaitForSeconds(6);
        SceneManager.LoadScene("win");
    }
    void falsecanvas()
    {
        canvas1.SetActive(false);
        iscanpick = true;
    }
    void bookdown()
    {
        if(ismove)
        {
            book.transform.position = Vector2.MoveTowards(book.transform.position, bookend.transform.position, speed * Time.deltaTime);
            if(Vector2.Distance(book.transform.position,bookend.position)<0.5f&&ischeck1)
            { StartCoroutine(canvasdelay()); }
        }
    }
    void pickbook()
    {
       // The player must be within 0.5 units of this object, not of the book.
       Collider2D coll= Physics2D.OverlapCircle(transform.position, 0.5f, LayerMask.GetMask("player"));
        // The pickup happens once; with the book gone, bookdown stops moving it.
        if(iscanpick&&coll!=null)
        {winaudio.Play();
            Destroy(book);
            iscanpick = false;
            ismove = false;
            if(ischeck2)
            { StartCoroutine(greendelay());
            }
        }
    }
}
