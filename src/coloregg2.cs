/*
 * Picks a random whole-second delay from 30 to 69 at Start, then activates chicken on frames where
 * elapsed time is within 0.1 s of it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class coloregg2 : MonoBehaviour
{
    public GameObject chicken;
    private float randomnum;
    float cur;
    private void Start()
    {
        randomnum=Random.Range(30,70);
    }
    void Update()
    {
         cur+= Time.deltaTime;
         Debug.Log(randomnum);
         if(Mathf.Abs(cur-randomnum)<0.1f)
         {
             chicken.SetActive(true);
         }
    }
}
