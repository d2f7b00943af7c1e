using UnityEngine;

/// <summary>
/// Shakes the camera it sits on. Blasts and attacks set isshakeCamera; the shake then lasts
/// shakeTime seconds where that was set (a blast's short shake otherwise) and clears the flag.
/// shake() starts one blast shake. Scene-changing buttons clear isshakeCamera, which stops it.
/// </summary>
public class CameraShake : MonoBehaviour
{
    public static bool isshakeCamera;
    public static float shakeTime;
    public float amount = 0.1f;// 抖动幅度
    private const float blasttime = 0.5f;
    private float left;// 剩余抖动时间
    private Vector3 offset;

    void LateUpdate()
    {
        if (!isshakeCamera)
        {
            left = 0;
        }
        else if (left <= 0)
        {
            left = shakeTime > 0 ? shakeTime : blasttime;
            shakeTime = 0;
        }
        // The follow scripts move the camera in Update; the last shake is taken off before the next.
        transform.position -= offset;
        offset = Vector3.zero;
        if (left > 0)
        {
            left -= Time.deltaTime;
            offset = new Vector3(Random.Range(-amount, amount), Random.Range(-amount, amount), 0);
            if (left <= 0)
            {
                isshakeCamera = false;
                offset = Vector3.zero;
            }
        }
        transform.position += offset;
    }

    public void shake()
    {
        isshakeCamera = true;
    }
}
