using UnityEngine;

public class waterbox : MonoBehaviour
{
    float radian;
    float radius = 0.8f;  //摆动的幅度
    public float perRadian;//摆动的速度
    Vector3 oldPos;

    // Start is called before the first frame update
    void Start()
    {
        oldPos = transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        
        // perRadian is added once per frame, so the bob speed depends on frame rate.
        radian += perRadian;
        float dy = Mathf.Cos(radian) * radius;
        // The offset is taken from the starting position, so the box bobs between 0.8 above and
        // 0.8 below it.
        transform.position = oldPos + new Vector3(0, dy,0);
    }
}
