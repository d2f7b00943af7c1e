/*
 * Controls a networked player character. Update moves it from the Horizontal axis and FixedUpdate
 * handles jumping and gravity, both only for the Photon view this client owns or when offline. A
 * jump comes from netbutton.iscanjump and is allowed only while a circle at checkpoint overlaps
 * layerMask. waitswitch then blocks new requests for 0.275 seconds. Every copy, owned or not,
 * refreshes its health text, and runeff, jumpeff and falleff spawn effects at checkpoint for
 * outside callers.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using Photon.Pun;
using Hashtable = ExitGames.Client.Photon.Hashtable;
using Photon.Realtime;
public class npcmove : MonoBehaviourPun
{
    Animator ani;
    SpriteRenderer sp;
    Rigidbody2D rig;
    Collider2D col;
    public float speed, force;
    public Transform checkpoint;
    public LayerMask layerMask;
    public GameObject runeffect;
    public GameObject jumpeffect;
    public GameObject falleffect;
    GameObject[] platform;
    public Text txt;
    public float blood, myid;
    Vector3 currPos = Vector3.zero;
    Vector3 currScale = Vector3.zero;
    Quaternion currRot = Quaternion.identity;
    private void Awake()
    {

    }
    private void Start()
    {
        platform = GameObject.FindGameObjectsWithTag("tile");
        col = GetComponent<Collider2D>();
        rig = GetComponent<Rigidbody2D>();
        sp = GetComponent<SpriteRenderer>();
        ani = GetComponent<Animator>();
    }

    public void runeff()
    {
        var effect = Instantiate(runeffect, checkpoint.position, Quaternion.identity);

    }
    public void jumpeff()
    {

        var effect = Instantiate(jumpeffect, checkpoint.position, Quaternion.identity);

    }
    public void falleff()
    {

        var effect = Instantiate(falleffect, checkpoint.position, Quaternion.identity);

    }


    void move()
    {
        
        Debug.Log("move");
        Debug.Log("SPEED" + speed);
        float moveinput = Input.GetAxis("Horizontal");

        // speed only feeds the Animator, while movement below uses a fixed 4 units per second. An
        // axis value of -0.5 gives speed 2, but the character still moves left at 4.
        speed = Mathf.Abs(moveinput * 4f);
        ani.SetFloat("speed", speed);

        if (moveinput < 0)
        {

            transform.Translate(Vector3.left * 1 * 4 * Time.deltaTime);
            // The sign of scale x flips the sprite: 2 when moving left, -2 when moving right.
            transform.localScale = new Vector3(2, 2, 1);



        }

        if (moveinput > 0)
        {

            transform.Translate(Vector3.right * 1 * 4 * Time.deltaTime);
            transform.localScale = new Vector3(-2, 2, 1);


        }


    }
    IEnumerator waitswitch()
    {
        netbutton.iscanjumpdealy = false;
        yield return new WaitForSeconds(0.275f);
        netbutton.iscanjumpdealy = true;
    }

    public void Jump()
    {



        ani.SetFloat("up", rig.velocity.y);
        ani.SetFloat("down", rig.velocity.y);
      
        
        // The grounded test is a circle of radius 0.25 at checkpoint against layerMask. On the
        // ground gravity is 4, and when airborne and falling it becomes 8. While rising it keeps
        // its last value.
        if (Physics2D.OverlapCircle(checkpoint.position, 0.25f, layerMask) != null)
        {
            gameObject.GetComponent<Rigidbody2D>().gravityScale = 4;
           
            // Clearing iscanjump consumes the request. waitswitch stops netbutton.checkjump from
            // setting it again for 0.275 seconds, so one press gives one impulse.
            if (netbutton.iscanjump && !ani.GetBool("dead"))
            {
                rig.AddForce(Vector2.up * force);
                netbutton.iscanjump = false;
                StartCoroutine(waitswitch());
            }

        }
        else
        {
            if (rig.velocity.y < 0)
            {
                gameObject.GetComponent<Rigidbody2D>().gravityScale = 8;
            }

        }

    }
    void attack()
    {


        

    }


    void Update()
    {
        txt.text = blood + "/5";


        // Remote copies stop here after the text update, so only the owner reads input. When not
        // connected, every copy runs.
        if (!photonView.IsMine && PhotonNetwork.IsConnected)
        {
            return;
        }


        move();

        attack();



    }


    private void FixedUpdate()
    {

        if (!photonView.IsMine && PhotonNetwork.IsConnected)
        {
     
            return;
        }

        // Jump runs in FixedUpdate because it adds force to the Rigidbody2D.
        Jump();

    }
}
