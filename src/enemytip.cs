/*
 * After a 5-second delay, and once checkenemy.isnone holds, walks the player object toward end's x
 * and switches its "run" and "idle" animator bools. The enemy object is destroyed 2 s after
 * explisionforce.baldsum becomes non-negative. isbegin is static, so all instances share it.
 */
using UnityEngine;

public class enemytip : MonoBehaviour
{
    public GameObject enemy;
    public GameObject player;
    public Transform end;
    public float speed;
    public static bool isbegin;
    void del()
    {
        isbegin = true;
    }
    private void Awake()
    {
        Invoke("del", 5);
    }
    void checkdead()
    {

        if (explisionforce.baldsum >= 0)
        {
            Invoke("destory", 2);
        }
    }
    void destory()
    {
        Destroy(this.enemy.gameObject);
    }
    // Update is called once per frame
    void Update()
    {
        checkdead();
        move();
    }
    void move()
    {
       if(checkenemy.isnone&&isbegin)
       {
            player.gameObject.transform.position = Vector2.MoveTowards(player.transform.position, new Vector2(end.transform.position.x, player.gameObject.transform.position.y), speed * Time.deltaTime);
            player.gameObject.GetComponent<Animator>().SetBool("run",true);
            player.gameObject.GetComponent<Animator>().SetBool("idle", false);
            if (Vector2.Distance(player.transform.position, end.transform.position) < 0.5f)
        {

                // Zeroing speed freezes MoveTowards, though "run" is set again at the top of the
                // next frame before being cleared here.
                speed = 0;
                player.gameObject.GetComponent<Animator>().SetBool("run", false);
                player.gameObject.GetComponent<Animator>().SetBool("idle", true);
            }
        }
    }
}
