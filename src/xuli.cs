using UnityEngine;
using UnityEngine.EventSystems;




public class xuli : MonoBehaviour,IPointerUpHandler,IPointerDownHandler 
{
    /// <summary>
    /// These statics are shared by every xuli and written from pointer events, so the charge state
    /// is global.
    /// </summary>
    public static bool isxuli;

    public static bool isleft;
    public static bool isright;

    public float nextattack;
    public float maxforce;
    public float asd;
    public float attacktime;
    public static float throwforce;
    public GameObject bar;
    public GameObject bomb;
    public GameObject rightbornpoint;
    public GameObject leftbornpoint;
    public GameObject Player;

    public void OnPointerUp(PointerEventData eventData)
    {
        isxuli = false;

    }
    public void OnPointerDown(PointerEventData eventData)
    {
        // Pointer down starts the charge that anglethrow builds each frame.
        isxuli = true;
    }




    // Update is called once per frame
    void Update()
    {
        anglethrow();
    }

    void anglethrow()
    {
        if (isxuli)
        {
            Debug.Log("down");
            // Charging only begins once Time.time passes nextattack, so attacktime sets a cooldown
            // between charges.
            if (Time.time > nextattack)
            {

                bar.SetActive(true);
                if (throwforce < maxforce)
                {
                    // throwforce grows by asd per second. With asd 5 and maxforce 10, a charge
                    // from 0 reaches full in about 2 seconds.
                    throwforce += Time.deltaTime * asd;
                }
                else
                {
                    // Overshoot from the last step is snapped back to maxforce only when it is
                    // under 0.5. The bar's "full" animation plays at the same time.
                    if (Mathf.Abs(maxforce - throwforce) < 0.5f)
                    {
                        bar.GetComponent<Animator>().SetBool("full", true);
                        throwforce = maxforce;
                    }
                }
            }
            Debug.Log("hold" + throwforce);
            Debug.Log("time" + Time.time);

        }

        if (!isxuli)
        {
            // A release that throws (the bar is up) puts nextattack attacktime past the current
            // time, so the cooldown runs from the last throw.
            if (bar.activeSelf)
            {
                nextattack = Time.time + attacktime;
            }
            Debug.Log("righttime" + Time.time);

        }




        // The player faces left by turning (eulerAngles y 180), not by flipX, so the right spawn
        // point turns with it and stays in front; the throw side follows the turn.
        if (!isxuli && (Player.GetComponent<SpriteRenderer>().flipX == false))
        {
            if (bar.activeSelf)
            {


                Instantiate(bomb, rightbornpoint.transform.position, Quaternion.identity).GetComponent<Rigidbody2D>().gravityScale = 1;

            }
            Player.GetComponent<player>().StartCoroutine("bo");
           // isleft and isright record the side of the last release, and exactly one of them is
           // true.
           isleft = Player.transform.eulerAngles != new Vector3(0, 0, 0);
            isright = !isleft;
            
            // Both release branches run every frame while the button is up, keeping the bar hidden
            // and not full.
            bar.GetComponent<Animator>().SetBool("full", false);
            bar.SetActive(false);
        }
        if (!isxuli && Player.GetComponent<SpriteRenderer>().flipX == true)
        {
            if (bar.activeSelf)
            {


                Instantiate(bomb, leftbornpoint.transform.position, Quaternion.identity).GetComponent<Rigidbody2D>().gravityScale = 1;

            }
            Player.GetComponent<player>().StartCoroutine("bo");
            isleft = true;
            isright = false;
            bar.GetComponent<Animator>().SetBool("full", false);
            bar.SetActive(false);
        }


    }
}
