using UnityEngine;

/// <summary>
/// Destroys its object once the animator bool "off" has stayed true for over 3.5 s in total.
/// </summary>
public class dmyself : MonoBehaviour
{
    private Animator ani;
    private float bombt;
    // Start is called before the first frame update
    void Start()
    {
        ani = GetComponent<Animator>();
    }
    void destroymyself()
    {  if(ani.GetBool("off"))
        { 
        // Time adds up only while "off" is true, and is kept when it goes false.
        bombt += Time.deltaTime;
        if (bombt > 3.5f)
        { Destroy(this.gameObject); }
        }
    }
    // Update is called once per frame
    void Update()
    {
        destroymyself();
    }
}
