/*
 * A projectile pushed away according to the pink-tagged object's flipX; it destroys itself after t
 * seconds and, on touching a player while player.iswudi is false, raises explisionforce.sum and
 * starts the dead animation.
 */
using UnityEngine;
using UnityEngine.UI;
using Photon.Pun;

public class ball : MonoBehaviour
{
    public float force;
    private Rigidbody2D rig;
    public float t;
    GameObject head;

    void Awake()
    {
        // Found in Awake, before Start reads its SpriteRenderer, so a pink-tagged object must be
        // active when the ball is created.
        head = GameObject.FindGameObjectWithTag("pink");
        Invoke("disappear", t);
        rig = GetComponent<Rigidbody2D>();
    }
    void Start()
    {
        if (head.gameObject.GetComponent<SpriteRenderer>().flipX == true)
        {
            rig.AddForce(force * Vector2.right);
        }
        else
        {
            rig.AddForce(force * Vector2.left);
        }
    }
    void disappear() {
            Destroy(gameObject);
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "player" && player.iswudi == false)
        {
            explisionforce.sum++;
            collision.gameObject.GetComponent<Animator>().SetBool("dead", true);
        }
    }
}
