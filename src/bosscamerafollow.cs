/*
 * Eases the camera toward the object tagged "capatin", on each axis only when the gap exceeds
 * Margin. Each frame it moves smoothing times deltaTime of the gap, so smoothing 2 at 60 fps
 * covers about a thirtieth of it. It then clamps the position to the static bounds, even when
 * following is off.
 */
using UnityEngine;
using Photon.Pun;

public class bosscamerafollow : MonoBehaviour
{
    public static GameObject player;
    public  Vector2 Margin;
    public   Vector2 smoothing;
    /// <summary>
    /// Static, so other scripts can move the bounds after Start sets x to [-20, 10] and y to [-20,
    /// 20].
    /// </summary>
    public  static Vector3 _min;
    public  static Vector3 _max;
    public bool IsFollowing {get;set;}
    // Start is called before the first frame update
    void Start()
    {
        _min.x=-20;
        _min.y=-20;
        _max.x=10;
        _max.y=20;
        player=GameObject.FindGameObjectWithTag("capatin");
        IsFollowing=true;
    }

    // Update is called once per frame
    void Update()
    {
        var x =transform.position.x;
        var y =transform.position.y;
        if(IsFollowing)
        {
            if(Mathf.Abs(x-player.transform.position.x)>Margin.x)
            {
                x=Mathf.Lerp(x,player.transform.position.x,smoothing.x*Time.deltaTime);
            }
            if(Mathf.Abs(y-player.transform.position.y)>Margin.y)
            {
                y=Mathf.Lerp(y,player.transform.position.y,smoothing.y*Time.deltaTime);
            }
        }
        x=Mathf.Clamp(x,_min.x,_max.x);
        y=Mathf.Clamp(y,_min.y,_max.y);
        transform.position=new Vector3(x,y,transform.position.z);
    }
}
