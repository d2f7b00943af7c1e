using UnityEngine;

/// <summary>
/// The ending scene's follow camera, shaped as the other camera follow scripts: it follows the
/// player outside the dead zone Margin and clamps itself inside _min.._max. _min is static so that
/// camerasmall can lower it (and enable this script) when the ending zooms out.
/// </summary>
public class CAMERAFOLLOW : MonoBehaviour
{
    public GameObject player;
    public Vector2 Margin;
    public Vector2 smoothing;
    public Vector3 min;
    public static Vector3 _min;
    public Vector3 _max;

    void Awake()
    {
        _min = min;
    }

    void Update()
    {
        var x = transform.position.x;
        var y = transform.position.y;
        if (Mathf.Abs(x - player.transform.position.x) > Margin.x)
        {
            x = Mathf.Lerp(x, player.transform.position.x, smoothing.x * Time.deltaTime);
        }
        if (Mathf.Abs(y - player.transform.position.y) > Margin.y)
        {
            y = Mathf.Lerp(y, player.transform.position.y, smoothing.y * Time.deltaTime);
        }
        x = Mathf.Clamp(x, _min.x, _max.x);
        y = Mathf.Clamp(y, _min.y, _max.y);
        transform.position = new Vector3(x, y, transform.position.z);
    }
}
