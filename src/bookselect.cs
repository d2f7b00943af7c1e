/*
 * Handles the level-select buttons. Each public method loads its scene only when the matching
 * player.isscene counter holds that level's number. It first resets Time.timeScale to 1 so the new
 * scene does not start paused or slowed. Otherwise it shows that level's image for 1.5 seconds.
 * Note that cucumber loads "guy" and guy loads "cucumber".
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using Photon.Pun;

public class bookselect : MonoBehaviour
{
    public GameObject image1;
    public GameObject image2;
    public GameObject image3;
    public GameObject image4;
    public GameObject image5;
    /// <summary>
    /// WaitForSeconds uses scaled time, so if timeScale is 0 when this runs the image stays shown.
    /// </summary>
    IEnumerator delay(GameObject g)//延时
    {
       
       g.gameObject.SetActive(true);
       yield return new WaitForSeconds(1.5f);
       g.gameObject.SetActive(false);
       

    }
    public void bald()
    {
        if(player.isscene5==5)
        {
             Time.timeScale=1;
            SceneManager.LoadScene("bald");

        }else{
            StartCoroutine(delay(image1.gameObject));
        }
      

    }
    public void cucumber()
    {
        if(player.isscene2==2)
        {
             Time.timeScale=1;
            SceneManager.LoadScene("guy");

        }else{
            StartCoroutine(delay(image2.gameObject));
        }
   

    }
    public void capatin()
    {
        if(player.isscene1==1)
        {
             Time.timeScale=1;
            SceneManager.LoadScene("capatin");

        }else{
            StartCoroutine(delay(image3.gameObject));
        }
   

    }
    public void whale()
    {
        if(player.isscene3==3)
        {
             Time.timeScale=1;
            SceneManager.LoadScene("whale");

        }else{
            StartCoroutine(delay(image4.gameObject));
        }
   

    }
    public void guy()
    {
        if(player.isscene4==4)
        {
             Time.timeScale=1;
            SceneManager.LoadScene("cucumber");

        }else{
            StartCoroutine(delay(image5.gameObject));
        }
   

    }
}
