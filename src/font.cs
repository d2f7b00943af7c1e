using UnityEngine;

/// <summary>
/// The ending caption that camerasize waits for: isActive is true while the caption shows, and
/// false once it is over (after showtime seconds the caption hides itself).
/// </summary>
public class font : MonoBehaviour
{
    public static bool isActive;
    public float showtime = 5f;

    void OnEnable()
    {
        isActive = true;
        Invoke("over", showtime);
    }
    void over()
    {
        gameObject.SetActive(false);
    }
    void OnDisable()
    {
        isActive = false;
    }
}
