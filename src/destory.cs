using UnityEngine;

/// <summary>
/// Removes its object once its own age reaches the static lifetime t.
/// </summary>
public class destory : MonoBehaviour
{
 public static float t=0.5f;   public float cur;
    // Start is called before the first frame update
    void Start()
    {
        // t is static, so every instance's Start sets the shared lifetime to 0.25 s.
        t = 0.25f;
    }

    // Update is called once per frame
    void Update()
    {
        cur += Time.deltaTime;
        Debug.Log("des");
        if (cur>=t)
        { Destroy(this.gameObject); }
    }
}
