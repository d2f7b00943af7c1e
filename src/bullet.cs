/*
 * A projectile that pushes itself right when the "head" object's sprite is flipped and left
 * otherwise. It removes itself after t seconds. On touching an object tagged "player" while
 * player.iswudi is false, it adds to explisionforce.sum and sets that object's "dead" animator
 * flag.
 */
using UnityEngine;
using Photon.Pun;

public class bullet : MonoBehaviour
{
    public float force;
    private Rigidbody2D rig;
    public float t;
    private GameObject head;

    private void Awake() {
         head=GameObject.FindGameObjectWithTag("head");
       
        // Scheduled in Awake, so the lifetime counts from creation and uses the t the prefab
        // carries; changing t after instantiation has no effect.
        Invoke("disappear",t);
        rig=GetComponent<Rigidbody2D>();
        
    }
    private void Start() {
       
        if(head.gameObject.GetComponent<SpriteRenderer>().flipX)
        {
            rig.AddForce(force*Vector2.right);
        }else{
            rig.AddForce(force*Vector2.left);
        }
    }
    void disappear()
    {
       Destroy(gameObject);
    }
    
private void OnTriggerEnter2D(Collider2D collision) {
    if(collision.gameObject.tag=="player"&&!player.iswudi)
    {
        explisionforce.sum++;
         collision.gameObject.GetComponent<Animator>().SetBool("dead",true);
    }
}
}
