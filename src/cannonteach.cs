/*
 * Plays a timed tutorial for the cannon controls, then walks the player to a bomb pickup and moves
 * on to scene6. Start waits 3 seconds before setting isbegin, and Update then starts reveal, which
 * switches each UI piece and hint on and off in turn. The waits in reveal add up to 54 seconds
 * before iswalk is set, so the walk starts about 57 seconds after Start. Reaching the pickup sets
 * isswitch, and zhuanhuan loads scene6 after a further 2 second wait.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
public class cannonteach : MonoBehaviour
{
    bool isbegin;
    public GameObject player;
    public GameObject Bomb;
    public GameObject door;
    public GameObject camera,left,right,zhishi,zhishi1,blood,zhishi2,zhishi3,txt,ver,hor,angle,zhishi4,zhishi5,zhishi6,zhishi7,attack,zhishi8,up,down,zhishi9,lefttrightreduce;
    public GameObject bloodreference,txtref,shootref,attackref,addref,addref1,udref,bomb,bombposition;
    bool iswalk,isswitch;
    /// <summary>
    /// Static and set when the player reaches the pickup.
    /// </summary>
    public static bool isteach;
    void Start()
    {
        // Delays the sequence by 3 seconds; begin only sets isbegin, which the next Update turns
        // into reveal.
        Invoke("begin", 3f);
    }
    void begin()
    {
        isbegin = true;
    }
    void Update()
    {
        teach();
        zhuanhuan();
        if (iswalk == true)
        {
            // The player moves only along x toward Bomb at 3 units per second and keeps its own y.
            player.GetComponent<SpriteRenderer>().flipX = true;
            player.transform.position = Vector2.MoveTowards(player.transform.position, new Vector2(Bomb.transform.position.x, player.transform.position.y), 3 * Time.deltaTime);
            player.GetComponent<Animator>().SetFloat("speed", 3);
            // The 0.5 threshold uses full 2D distance, so the player's and Bomb's heights must
            // also be within 0.5. Reaching it refills the shared ammo to 20, stops the walk
            // animation, hides Bomb and sets the cannon1 statics that enable its re-entry prompt
            // and exit hiding.
            if (Vector2.Distance(player.transform.position, Bomb.transform.position) < 0.5f)
            {
                
                cannon1.account = 20;
                player.GetComponent<Animator>().SetFloat("speed", 0);
                Bomb.SetActive(false);
                isswitch = true;
                isteach = true;
                cannon1.isnear = false;
                cannon1.isre = true;
            }
        }
    }
    void zhuanhuan()
    {
        // isswitch is not cleared here, so a new wait starts on each later frame; the first one to
        // finish loads scene6 two seconds after the pickup.
        if(isswitch == true)
        {
            StartCoroutine(waittoswitch());
        }
    }
    IEnumerator waittoswitch()
    {
        yield return new WaitForSeconds(2);
        SceneManager.LoadScene("scene6");
    }
    /// <summary>
    /// isbegin is cleared at the start of reveal, so only one sequence coroutine runs.
    /// </summary>
    void teach()
    {
        if (isbegin == true)
        {
            StartCoroutine(reveal());
        }
    }
    IEnumerator reveal()
    {
        isbegin = false;
        left.SetActive(true);
        right.SetActive(true);
        lefttrightreduce.SetActive(true);
        yield return new WaitForSeconds(2);
        zhishi.SetActive(true);
        yield return new WaitForSeconds(2);
        zhishi.SetActive(false);
        zhishi1.SetActive(true);
        // Flips this object's own sprite while the second hint is shown.
        this.gameObject.GetComponent<SpriteRenderer>().flipX = true;
        yield return new WaitForSeconds(2);
        zhishi1.SetActive(false);
        right.SetActive(true);
        lefttrightreduce.SetActive(false);
        yield return new WaitForSeconds(2);
        bloodreference.SetActive(true);
        blood.SetActive(true);
        yield return new WaitForSeconds(2);
        zhishi2.SetActive(true);
        yield return new WaitForSeconds(3);
        zhishi2.SetActive(false);
        bloodreference.SetActive(false);
        yield return new WaitForSeconds(2);
        txtref.SetActive(true);
        txt.SetActive(true);
        yield return new WaitForSeconds(2);
        zhishi3.SetActive(true);
        yield return new WaitForSeconds(3);
        zhishi3.SetActive(false);
        txtref.SetActive(false);
        yield return new WaitForSeconds(3);
        up.SetActive(true);
        down.SetActive(true);
        udref.SetActive(true);
        yield return new WaitForSeconds(2);
        zhishi8.SetActive(true);
        // Shows the camera expand for 2 seconds using the same Animator bool that cannon1 drives
        // from START.isup and START.isdown.
        camera.GetComponent<Animator>().SetBool("expand", true);
        yield return new WaitForSeconds(2);
        camera.GetComponent<Animator>().SetBool("expand", false);
        zhishi8.SetActive(false);
        zhishi9.SetActive(true);
        yield return new WaitForSeconds(2);
        zhishi9.SetActive(false);
        udref.SetActive(false);
        yield return new WaitForSeconds(2);
        ver.SetActive(true);
        hor.SetActive(true);
        angle.SetActive(true);
        shootref.SetActive(true);
        yield return new WaitForSeconds(2);
        zhishi4.SetActive(true);
        yield return new WaitForSeconds(1);
        zhishi5.SetActive(true);
        yield return new WaitForSeconds(1);
        zhishi6.SetActive(true);
        yield return new WaitForSeconds(2);
        shootref.SetActive(false);
        zhishi4.SetActive(false);
        zhishi5.SetActive(false);
        zhishi6.SetActive(false);
        yield return new WaitForSeconds(2);
        attack.SetActive(true);
        attackref.SetActive(true);
        yield return new WaitForSeconds(2);
        zhishi7.SetActive(true);
        yield return new WaitForSeconds(2);
        zhishi7.SetActive(false);
        attackref.SetActive(false);
        yield return new WaitForSeconds(2);
        // Drops the shared count from 20 to 19 while addref is shown; the pickup later sets it
        // back to 20.
        cannon1.account = 19;
        zhishi3.SetActive(true);
        addref.SetActive(true);
        yield return new WaitForSeconds(4);
        zhishi3.SetActive(false);
        addref.SetActive(false);
        yield return new WaitForSeconds(3);
        door.SetActive(true);
        player.SetActive(true);
        Bomb.SetActive(true);
        Bomb.GetComponent<Animator>().SetBool("off", true);
        yield return new WaitForSeconds(2);
        // Starts the walk in Update, while the last hint pair stays on screen for 4 more seconds.
        iswalk = true;
        zhishi3.SetActive(true);
        addref1.SetActive(true);
        yield return new WaitForSeconds(4);
        zhishi3.SetActive(false);
        addref1.SetActive(false);
    }

}
