/*
 * Runs a pickup dialog for a skill item. Touching the player freezes time and shows canvas. UI
 * buttons then step through canvas1 and canvas2 by calling confirm, question and confirm1. After
 * confirm1, time resumes and the item fades out and is destroyed.
 */
using System.Collections;
using UnityEngine;

public class passiveskill : MonoBehaviour
{
    public float alpha;

    [HideInInspector]
    public bool ispick, isnice = true, isconfirm, isenter;

    private bool isfading;

    public GameObject canvas, canvas1, canvas2;


    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "player")
        {
            // timeScale 0 pauses gameplay until isconfirm sets it back to 1 in Update.
            Time.timeScale = 0;
            ispick = true;
            isenter = true;
        }
    }

    private void Update()
    {

        check();

    
        if (!isnice)
        {
            canvas1.SetActive(false);
            canvas2.SetActive(true);
        }

        if (isconfirm)
        {
            canvas2.SetActive(false);
            Time.timeScale = 1;
            // destory runs every frame while isconfirm holds, and isfading lets only one fade
            // coroutine start.
            destory();
        }

    }



    /// <summary>
    /// Time.deltaTime is 0 while timeScale is 0, so this fade can progress only because Update
    /// restores timeScale before calling destory. From alpha 1 it takes about 2 seconds.
    /// </summary>
    IEnumerator fadein()
    {

        gameObject.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, alpha);

        while (alpha > 0)
        {

            Debug.Log(alpha);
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
        if (!isfading)
        {
            isfading = true;
            StartCoroutine(fadein());
        }
    }


    void check()
    {
        if (ispick)
        {
            canvas.SetActive(true);
        }
        else
        {
            // isenter makes canvas1 appear only after the player has touched the item and confirm
            // has cleared ispick.
            if (!ispick && isenter)
            {
                canvas.SetActive(false);
                canvas1.SetActive(true);

            }

        }
    
    }




    public void confirm()
    {
        ispick = false;
    }

    public void question()
    {
        isnice = false;
    }

    public void confirm1()
    {
        isconfirm = true;
    }
}
