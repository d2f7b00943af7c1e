/*
 * Moves from the active scene to the next build index once a skill picture has set its static
 * enter flag. Each frame it checks the START load flags against scenes 5, 8, 11 and 14, and it
 * reads the flags that skillpicture and skillpicture1 set in their FixedUpdate.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class skill : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {if(START.isload||START.isload1)
      { if(skillpicture.enter||skillpicture1.enter)
       {if(SceneManager.GetActiveScene().buildIndex==5)
          {
             // LoadScene does not end this method, so both enter flags are still cleared here and
             // the next scene starts with them false.
             SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
             skillpicture.enter=false;
             skillpicture1.enter=false;
          }
       }
       }
       // Each block pairs two load flags with one scene index, one flag for each picture class.
       if(START.isload2||START.isload3)
       {if(skillpicture.enter||skillpicture1.enter)
       {if(SceneManager.GetActiveScene().buildIndex==8)
          {
             SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
             skillpicture.enter=false;
             skillpicture1.enter=false;
          }
       }}
       if(START.isload4||START.isload5)
       {if(skillpicture.enter||skillpicture1.enter)
       {if(SceneManager.GetActiveScene().buildIndex==11)
          {
             SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
             skillpicture.enter=false;
             skillpicture1.enter=false;
          }
       }}
       if(START.isload6||START.isload7)
       {if(skillpicture.enter||skillpicture1.enter)
       {if(SceneManager.GetActiveScene().buildIndex==14)
          {
             SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
             skillpicture.enter=false;
             skillpicture1.enter=false;
          }
       }}
       
    }
}
