/*
 * Shows one of two language objects each frame, based on the START flags: c for Chinese, e for
 * English. If both flags are set, the Chinese branch runs first and clears isenglish, so Chinese
 * wins.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class oggle : MonoBehaviour
{
    public GameObject c, e;

    private void Update()
    {
        Debug.Log("chinese "+START.ischinese);
        Debug.Log("english "+START.isenglish);

        if (START.ischinese)
        {
           
            START.isenglish = false;
            c.SetActive(true);
            e.SetActive(false);
        }

        if (START.isenglish)
        {
           
            START.ischinese = false;
            c.SetActive(false);
            e.SetActive(true);
        }

    }




}
