/*
 * Animates a picture into an exit point and reports its arrival through the static enter flag,
 * which skill.cs reads to load the next scene. FixedUpdate checks four START load flags. Each flag
 * is tied to one scene index and to one mark object that it hides. skillpicture1 does the same for
 * the other four flags.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class skillpicture : MonoBehaviour
{
    public Transform exit;
    /// <summary>
    /// Static and shared by all instances; this file only sets it true, and skill.cs clears it.
    /// </summary>
    public static bool enter;
    public GameObject mark;
    public GameObject mark1;
    public GameObject mark2;
    public GameObject mark3;

    void FixedUpdate()
    {
      if(START.isload)
      {if(SceneManager.GetActiveScene().buildIndex==5)
          {mark.SetActive(false);
           // Spins at 240 degrees per second and moves toward exit at 140 units per second; inside
           // FixedUpdate, Time.deltaTime is the fixed step.
           transform.Rotate(0,0,Time.deltaTime*240);
           // Assigning a Vector2 result to position sets z to 0.
           transform.position=Vector2.MoveTowards(transform.position,exit.position,140*Time.deltaTime);
           if(Vector2.Distance(transform.position,exit.position)<1)
            { transform.localScale-=new Vector3(Time.deltaTime/10,Time.deltaTime/10,1f);
              // True once both the x and y scale drop below 0.61. With a 0.02 s fixed step, each
              // step removes 0.002, so starting from scale 1 this takes about 195 steps, near 3.9
              // seconds.
              if(transform.localScale.x-0.6<0.01&&transform.localScale.y-0.6f<0.01f)
                {enter=true;}
     
            }
        }
      }
      if(START.isload2)
      {if(SceneManager.GetActiveScene().buildIndex==8)
          {mark1.SetActive(false);
           transform.Rotate(0,0,Time.deltaTime*240);
           transform.position=Vector2.MoveTowards(transform.position,exit.position,140*Time.deltaTime);
           if(Vector2.Distance(transform.position,exit.position)<1)
            { transform.localScale-=new Vector3(Time.deltaTime/10,Time.deltaTime/10,1f);
              if(transform.localScale.x-0.6<0.01&&transform.localScale.y-0.6f<0.01f)
                {enter=true;}
     
            }
        }
      }
       if(START.isload4)
      {if(SceneManager.GetActiveScene().buildIndex==11)
          {mark2.SetActive(false);
           transform.Rotate(0,0,Time.deltaTime*240);
           transform.position=Vector2.MoveTowards(transform.position,exit.position,140*Time.deltaTime);
           if(Vector2.Distance(transform.position,exit.position)<1)
            { transform.localScale-=new Vector3(Time.deltaTime/10,Time.deltaTime/10,1f);
              if(transform.localScale.x-0.6<0.01&&transform.localScale.y-0.6f<0.01f)
                {enter=true;}
     
            }
        }
      }
      if(START.isload6)
      {if(SceneManager.GetActiveScene().buildIndex==14)
          {mark3.SetActive(false);
           transform.Rotate(0,0,Time.deltaTime*240);
           transform.position=Vector2.MoveTowards(transform.position,exit.position,140*Time.deltaTime);
           if(Vector2.Distance(transform.position,exit.position)<1)
            { transform.localScale-=new Vector3(Time.deltaTime/10,Time.deltaTime/10,1f);
              if(transform.localScale.x-0.6<0.01&&transform.localScale.y-0.6f<0.01f)
                {enter=true;}
     
            }
        }
      }
    }
}
