/*
 * Makes the camera trail a player object: while IsFollowing, each axis eases toward the player
 * only once the gap exceeds Margin, by a Lerp fraction of smoothing × deltaTime, and z is kept.
 */
using UnityEngine;

public class playercamerafollow : MonoBehaviour
{
    public GameObject player;
    public Vector2 Margin;
    public Vector2 smoothing;
    public Vector3 _min;
    public Vector3 _max;
    public bool IsFollowing { get; set; }

    void Start()
    {
        IsFollowing = true;
    }
   

    void Update()
    {
        var x = transform.position.x;
        var y = transform.position.y;
        if (IsFollowing) {
            if (Mathf.Abs(x - player.transform.position.x) > Margin.x) 
        {
                x = Mathf.Lerp(x, player.transform.position.x, smoothing.x * Time.deltaTime);
            }
        if (Mathf.Abs(y - player.transform.position.y) > Margin.y)
        {
            y = Mathf.Lerp(y, player.transform.position.y, smoothing.y * Time.deltaTime);
        }
     }

     // Clamping runs even when not following, keeping x and y inside _min and _max.
     x = Mathf.Clamp(x, _min.x, _max.x);
     y = Mathf.Clamp(y, _min.y, _max.y);

     transform.position = new Vector3(x, y, transform.position.z);

    }
}
