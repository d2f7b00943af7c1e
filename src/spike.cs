/*
 * Moves a spike up and down between two points and kills the player on contact, when the player is
 * not already dead and iswudi is false.
 */
using UnityEngine;

public class spike : MonoBehaviour
{
    public float speed =1f;
    public Transform point_off;
    public Transform point_on;
    public Transform cur;
    public static bool isblood;
 
    // Start is called before the first frame update
    void Start()
    {   isblood=false;
        cur=point_off;
    }

    // Update is called once per frame
    void Update()
    {
        // Only y changes, so the points must lie within 0.1 units of the spike horizontally, or
        // the target never switches.
        transform.position=Vector2.MoveTowards(transform.position,new Vector2(transform.position.x,cur.position.y),speed*Time.deltaTime);
       if( Vector2.Distance(transform.position,point_off.position)<0.1f)
       {
           cur=point_on;
       }
        if( Vector2.Distance(transform.position,point_on.position)<0.1f)
       {
           cur=point_off;
       }
    }
     private void OnTriggerEnter2D(Collider2D collision) {
            if(collision.gameObject.tag=="player" && collision.gameObject.GetComponent<Animator>().GetBool("dead")==false&&player.iswudi==false)
            {
              isblood=true;
              collision.gameObject.GetComponent<Animator>().SetBool("dead",true);
              // Counts the death in the shared explisionforce.sum, which spriterend reads.
              explisionforce.sum+=1;
            }

    
    }
}
