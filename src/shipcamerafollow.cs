/*
 * Each frame eases this object toward the ship-tagged object on each axis where the gap exceeds
 * Margin, then clamps x and y between _min and _max even when not following; z never changes.
 */
using UnityEngine;

public class shipcamerafollow : MonoBehaviour
{
    public static GameObject player;
    public bool IsFollowing { get; set; }
    public Vector2 Margin,smoothing;
    public Vector3 _min, _max;
    void Start()
    {
         player = GameObject.FindGameObjectWithTag("ship");
        IsFollowing = true;
    }
    private void Update()
    {
        var x = transform.position.x;
        var y = transform.position.y;
        if (IsFollowing)
        {
            if (Mathf.Abs(x - player.transform.position.x) > Margin.x)
            {
                // Lerp moves a smoothing.x × deltaTime share of the gap, e.g. 5 × 0.02 closes 10%.
                x = Mathf.Lerp(x, player.transform.position.x, smoothing.x * Time.deltaTime);
            }
            if (Mathf.Abs(y - player.transform.position.y) > Margin.y)
            {
                y = Mathf.Lerp(y, player.transform.position.y, smoothing.y * Time.deltaTime);
            }
        }
        x = Mathf.Clamp(x, _min.x, _max.x);
        y = Mathf.Clamp(y, _min.y, _max.y);
        transform.position = new Vector3(x, y, transform.position.z);
    }
   
}
