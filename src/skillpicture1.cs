/*
 * Mirrors skillpicture for START load flags 1, 3, 5 and 7. In scenes 5, 8, 11 and 14 it moves,
 * spins and shrinks this picture toward exit, and it sets its own static enter flag once the
 * picture is small enough.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class skillpicture1 : MonoBehaviour
{
    public Transform exit;
    /// <summary>
    /// Separate from skillpicture.enter; skill.cs accepts either flag and clears both after it
    /// starts loading the next scene.
    /// </summary>
    public static bool enter;
    public GameObject mark;
    public GameObject mark1;
    public GameObject mark2;
    public GameObject mark3;

    void FixedUpdate()
    {
      if(START.isload1)
      { if(SceneManager.GetActiveScene().buildIndex==5)
          {mark.SetActive(false);
           transform.Rotate(0,0,Time.deltaTime*240);
           transform.position=Vector2.MoveTowards(transform.position,exit.position,140*Time.deltaTime);
           // Shrinking starts only within 1 unit of exit, and it goes on after enter is set, since
           // nothing here stops it.
           if(Vector2.Distance(transform.position,exit.position)<1)
            { transform.localScale-=new Vector3(Time.deltaTime/10,Time.deltaTime/10,1f);
              // Both x and y must fall below 0.61; they shrink at the same rate, so they cross
              // together when they start out equal.
              if(transform.localScale.x-0.6<0.01&&transform.localScale.y-0.6f<0.01f)
                {enter=true;}
     
            }
        }
    }
    if(START.isload3)
      { if(SceneManager.GetActiveScene().buildIndex==8)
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
     if(START.isload5)
      { if(SceneManager.GetActiveScene().buildIndex==11)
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
    if(START.isload7)
      { if(SceneManager.GetActiveScene().buildIndex==14)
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
