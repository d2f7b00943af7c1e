/*
 * Runs the boss encounter's scripted sequence from Update, starting coroutines that each set their
 * own guard bool before their first yield, so each one starts once. First the intro panels in
 * canvas show for four seconds each. Then the door opens, the boss fades in, the controls, button
 * and health bar appear, and a fight timer starts. Taunt images follow at 30 seconds, on
 * capatinattack.isbloodhurt, and when explisionforce.capatin is 1. At 6 the health bar hides and
 * the ending panels in Canavs play, with three objects fading in near their end.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using Photon.Pun;

public class bosssolo : MonoBehaviour
{
    public GameObject [] canvas;
    public GameObject [] Canavs;
    public GameObject laugh;
    public GameObject laugh1;
    public GameObject laugh2;
    private bool isdisplay;
    private bool isfadeout;
    private bool isdisplay1;
    private bool isbegin;
    private bool isdisplay2;
    private bool isdisplay3;
    private bool isdisplay4;
    private bool isappear;
    public GameObject door;
    public GameObject boss;
    public GameObject joy;
    public GameObject button;
    public GameObject sliderblood;
    public GameObject a;
     public GameObject b;
      public GameObject c;
    public GameObject nodynamtic;
    void Start()
    {
         cur=0;sliderblood.SetActive(false);
         joy.SetActive(false);button.SetActive(false);
        acc=0;alpha=0;alpha1=0;acc1=0;
         isfadeout=false;isdisplay=false;isdisplay1=false;isbegin=false;
         isdisplay2=false;
         isdisplay3=false;
         isdisplay4=false;
         isappear=false;
        
    }
    public float alpha=0;
    public float acc;
    public float cur;
    /// <summary>
    /// alpha rises by deltaTime/2 per frame, so the boss goes from clear to opaque in about two
    /// seconds, starting from wherever alpha stands, which is 0 after Start.
    /// </summary>
    IEnumerator fadeout(GameObject target)
    {
       
        while(alpha<1f)
        {
            alpha+=Time.deltaTime/2f;
            target.gameObject.GetComponent<SpriteRenderer>().color=new Vector4(1,1,1,alpha);
            yield return new WaitForSeconds(0f);

        }

    }
     public float alpha1=0;
    public float acc1;
    IEnumerator fadeout1(GameObject target)
    {
       
        while(alpha1<1f)
        {
            alpha1+=Time.deltaTime/2f;
            target.gameObject.GetComponent<SpriteRenderer>().color=new Vector4(1,1,1,alpha1);
            yield return new WaitForSeconds(0f);

        }

    }
    IEnumerator delay()
    {
        isdisplay=true;
        foreach(GameObject g in canvas)
        {
             acc++;
             g.SetActive(true);
           yield return new WaitForSeconds(4f);
             g.SetActive(false);
               
        }
        // acc counts the panels shown, so this holds after the last one; with an empty canvas
        // array both are 0 and the door opens at once.
        if(acc==canvas.Length)
        {
          door.GetComponent<Animator>().SetBool("open",true);
            isfadeout=true;
         // The joystick is the default; the nodynamtic controls show only when START.isnodynamic
         // is set and isdynamic is not.
         if(START.isdynamic)
         {
            joy.SetActive(true);
         }else if(START.isnodynamic)
         {
            nodynamtic.SetActive(true);
         }else
         {
            joy.SetActive(true);

         }
         button.SetActive(true);sliderblood.SetActive(true);isbegin=true;
         
         
    
        }
      

       
        
    }
    IEnumerator delay1()
    {
        isdisplay1=true;
        laugh.SetActive(true);
        yield return new WaitForSeconds(4f);
        laugh.SetActive(false);
    }
     IEnumerator delay2()
    {
       isdisplay2=true;
      laugh1.SetActive(true);
       yield return new WaitForSeconds(4f);
       laugh1.SetActive(false);

    }
         IEnumerator delay3()
    {
       isdisplay3=true;
      laugh2.SetActive(true);
       yield return new WaitForSeconds(4f);
       laugh2.SetActive(false);

    }
        IEnumerator delay4()
    {
        isdisplay4=true;
        foreach(GameObject g in Canavs)
        {
             acc1++;
             g.SetActive(true);
           yield return new WaitForSeconds(4f);
             g.SetActive(false);
               // Fires after the panel at index Length-3 hides, for example the third of five;
               // with fewer than three panels it never fires.
               if(acc1==Canavs.Length-2)
               {
                 a.SetActive(true);
                 b.SetActive(true);
                 c.SetActive(true);
                 isappear=true;

               }
        }
      

      
        
    }
    // Update is called once per frame
    void Update()
    {
          jishi();dead();
         // isappear is cleared before the three fades start, so they start once; all three use
         // alpha1, so they step the same value.
         if(isappear)
         {
             isappear=false;
             StartCoroutine(fadeout1(a.gameObject));
            
             
            StartCoroutine(fadeout1(b.gameObject));
            StartCoroutine(fadeout1(c.gameObject));

         }
         // Runs before the isfadeout check below, so while capatin is 1 a boss fade not yet
         // started is dropped.
         if(explisionforce.capatin==1)
         {
             
             isfadeout=false;if(!isdisplay3 )
        {
      
            StartCoroutine(delay3());
        }
         }
        if(capatinattack.isbloodhurt&&!isdisplay2)
        {
            StartCoroutine(delay2());
        }
        if(!isdisplay)
        {
            
            StartCoroutine(delay());
        }

        // Starts the boss's fade once; the flag is cleared as it starts.
        if(isfadeout)
        {
           isfadeout=false;
           StartCoroutine(fadeout(boss.gameObject)); 
        }
    }

    /// <summary>
    /// Once the fight has begun, this closes the door every frame and advances cur; at 30 seconds
    /// the first taunt starts once.
    /// </summary>
    void jishi()
    {
        if(isbegin)
        {
            door.GetComponent<Animator>().SetBool("open",false);
            cur+=Time.deltaTime;
            if(cur>=30&&!isdisplay1)
            {
                StartCoroutine(delay1());
            }
        }
    }

    /// <summary>
    /// Runs every frame while capatin is 6, keeping the health bar hidden; isdisplay4 starts the
    /// ending panels only once.
    /// </summary>
    void dead()
    {
         if(explisionforce.capatin==6)
         {
            sliderblood.SetActive(false);
            if(!isdisplay4)
            {
                 StartCoroutine(delay4());
            }
             
            
         }
    }


}
