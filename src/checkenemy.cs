/*
 * Each frame, checks for colliders on the "point" layer within radius 100 of this object; when
 * none are found it sets the door's "open" and "o" animator flags, except in build indices 16 and
 * 42, and sets isnone and no.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UIElements;

public class checkenemy : MonoBehaviour
{
    public GameObject door;
    public static bool isnone;///判断场景中是否有敌人
     public bool no;///是否是第一次无敌人
    void Start()
    {
        isnone = false;
    }
    void check()
    {
        var hitColl = Physics2D.OverlapCircleAll(transform.position, 100, LayerMask.GetMask("point"));
        // Because check runs every frame, these steps repeat on each frame for as long as no
        // collider is found.
        if(hitColl.Length==0)
        {
            if(SceneManager.GetActiveScene().buildIndex != 16 && SceneManager.GetActiveScene().buildIndex != 42)
            {
                door.gameObject.GetComponent<Animator>().SetBool("open", true);
                door.gameObject.GetComponent<Animator>().SetBool("o", true);
            }
            Debug.Log("nononon");
            isnone = true;
            no = true;
        }
        else {
            return;
        }
    }

    // Update is called once per frame
    void Update()
    {
        check();
    }
}
