/*
 * Stores game progress in PlayerPrefs and restores it into static fields of START and player. Each
 * saveN method shows savecanvas and writes a checkpoint key. save through save8 also write the cw
 * and cw1 keys, plus any skill keys whose START.isload flag is set. load and load1 read the keys
 * back in progress order, so a later checkpoint overwrites isscene values that an earlier one set.
 * load then moves to the next scene in build order, while load1 stays in the current scene. This
 * class never deletes a key, so every checkpoint reached stays stored beside later ones.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class gamesave : MonoBehaviour
{
    /// <summary>
    /// Every save method activates this canvas and none of them hides it again. It must be assigned
    /// in the Inspector, or the SetActive call throws partway through a save.
    /// </summary>
    public GameObject savecanvas;

    /// <summary>
    /// Static, so one value is shared by all gamesave instances and kept across scene loads. save
    /// through save8 set it true and nothing in this class sets it false. save9 to save16 leave it
    /// unchanged.
    /// </summary>
    public static bool isclick;
    /// <summary>
    /// Checkpoint that stores key i with 4. loadindex turns it into isscene2 = 2, isscene3 = 3 and
    /// isscene4 = 4. Also stores skill and skill1 when START.isload and START.isload1 are set.
    /// </summary>
    public void save()
    {
        // cw and cw1 work as presence markers: loading only calls HasKey on them, so the stored 1
        // is never read back. When neither START flag is set, nothing is written, and keys stored
        // by an earlier save stay in place.
        if (START.isblue || START.isstar)
        {
            if (START.isblue)
            {
                PlayerPrefs.SetInt("cw", 1);
            }
            if (START.isstar)
            {
                PlayerPrefs.SetInt("cw1", 1);
            }
        }
        // Set before the canvas is shown, so if SetActive throws, the cw keys and this flag are
        // already written but the checkpoint key below is not.
        isclick = true;

        savecanvas.SetActive(true);
        PlayerPrefs.SetInt("i", 4);
        // The skill keys hold distinct numbers, but loading only checks HasKey, so any value
        // restores the matching START flag to true. A false flag writes nothing and does not
        // remove a key left by an earlier save.
        if (START.isload)
        {
            PlayerPrefs.SetInt("skill", 1);
        }

        if (START.isload1)
        {
            PlayerPrefs.SetInt("skill1", 2);
        }
    }

    /// <summary>
    /// Stores index1 with 3. loadindex sets isscene2 to 2 and reads the 3 back into isscene3.
    /// </summary>
    public void save1()
    {
        if (START.isblue || START.isstar)
        {
            if (START.isblue)
            {
                PlayerPrefs.SetInt("cw", 1);
            }
            if (START.isstar)
            {
                PlayerPrefs.SetInt("cw1", 1);
            }
        }
        isclick = true;

        savecanvas.SetActive(true);
        PlayerPrefs.SetInt("index1", 3);
        if (START.isload)
        {
            PlayerPrefs.SetInt("skill", 1);
        }

        if (START.isload1)
        {
            PlayerPrefs.SetInt("skill1", 2);
        }
    }

    /// <summary>
    /// Stores index2 with 2, but loadindex only checks that index2 exists and then sets isscene2 to
    /// 2, so the stored number is not read. Unlike its neighbours, this method writes no skill
    /// keys.
    /// </summary>
    public void save2()
    {
        if (START.isblue || START.isstar)
        {
            if (START.isblue)
            {
                PlayerPrefs.SetInt("cw", 1);
            }
            if (START.isstar)
            {
                PlayerPrefs.SetInt("cw1", 1);
            }
        }
        isclick = true;

        savecanvas.SetActive(true);
        PlayerPrefs.SetInt("index2", 2);
    }
    /// <summary>
    /// Stores index3 with 5. On load, isscene2 to isscene4 get 2, 3 and 4, and isscene5 gets the
    /// stored 5. Carries skill2 and skill3 for START.isload2 and isload3.
    /// </summary>
    public void save3()
    {
        if (START.isblue || START.isstar)
        {
            if (START.isblue)
            {
                PlayerPrefs.SetInt("cw", 1);
            }
            if (START.isstar)
            {
                PlayerPrefs.SetInt("cw1", 1);
            }
        }
        isclick = true;

        Debug.Log("save3");
        savecanvas.SetActive(true);
        PlayerPrefs.SetInt("index3", 5);
        if (START.isload2)
        {
            Debug.Log("isload2");
           PlayerPrefs.SetInt("skill2", 3);
            
        }

        if (START.isload3)
        {
            PlayerPrefs.SetInt("skill3", 4);
        }

    }
    /// <summary>
    /// Stores index4 with 6, restored as isscene6 = 6 after isscene2 to isscene5 are filled with 2
    /// to 5. Uses the same skill keys as save3.
    /// </summary>
    public void save4()
    {
        if (START.isblue || START.isstar)
        {
            if (START.isblue)
            {
                PlayerPrefs.SetInt("cw", 1);
            }
            if (START.isstar)
            {
                PlayerPrefs.SetInt("cw1", 1);
            }
        }
        isclick = true;

        Debug.Log("save4");
        savecanvas.SetActive(true);
        PlayerPrefs.SetInt("index4", 6);
        if (START.isload2)
        {
            PlayerPrefs.SetInt("skill2", 3);

        }

        if (START.isload3)
        {
            PlayerPrefs.SetInt("skill3", 4);
        }

    }
    /// <summary>
    /// Stores index5 with 7, restored into isscene7. Carries skill4 and skill5 for START.isload4
    /// and isload5.
    /// </summary>
    public void save5()
    {
        if (START.isblue || START.isstar)
        {
            if (START.isblue)
            {
                PlayerPrefs.SetInt("cw", 1);
            }
            if (START.isstar)
            {
                PlayerPrefs.SetInt("cw1", 1);
            }
        }
        isclick = true;

        Debug.Log("save5");
        savecanvas.SetActive(true);
        PlayerPrefs.SetInt("index5", 7);
        if (START.isload4)
        {
            PlayerPrefs.SetInt("skill4", 5);

        }

        if (START.isload5)
        {
            PlayerPrefs.SetInt("skill5", 6);
        }

    }
    /// <summary>
    /// Stores index6 with 8, restored into isscene8, with the same skill keys as save5.
    /// </summary>
    public void save6()
    {
        if (START.isblue || START.isstar)
        {
            if (START.isblue)
            {
                PlayerPrefs.SetInt("cw", 1);
            }
            if (START.isstar)
            {
                PlayerPrefs.SetInt("cw1", 1);
            }
        }
        isclick = true;

        Debug.Log("save6");
        savecanvas.SetActive(true);
        PlayerPrefs.SetInt("index6", 8);
        if (START.isload4)
        {
            PlayerPrefs.SetInt("skill4", 5);

        }

        if (START.isload5)
        {
            PlayerPrefs.SetInt("skill5", 6);
        }

    }
    /// <summary>
    /// Stores index7 with 9, restored into isscene9. Also carries skill6 and skill7, so
    /// START.isload4 through isload7 can all round-trip.
    /// </summary>
    public void save7()
    {
        if (START.isblue || START.isstar)
        {
            if (START.isblue)
            {
                PlayerPrefs.SetInt("cw", 1);
            }
            if (START.isstar)
            {
                PlayerPrefs.SetInt("cw1", 1);
            }
        }
        isclick = true;

        Debug.Log("save7");
        savecanvas.SetActive(true);
        PlayerPrefs.SetInt("index7",9);
        if (START.isload4)
        {
            PlayerPrefs.SetInt("skill4",5);

        }

        if (START.isload5)
        {
            PlayerPrefs.SetInt("skill5", 6);
        }
        if (START.isload6)
        {
           PlayerPrefs.SetInt("skill6", 7);
        }

        if (START.isload7)
        {
            PlayerPrefs.SetInt("skill7", 8);
        }

    }
    /// <summary>
    /// Writes one of two checkpoints, chosen by checkenemy.isnone, then the same skill4 to skill7
    /// keys as save7.
    /// </summary>
    public void save8()
    {
        if (START.isblue || START.isstar)
        {
            if (START.isblue)
            {
                PlayerPrefs.SetInt("cw", 1);
            }
            if (START.isstar)
            {
                PlayerPrefs.SetInt("cw1", 1);
            }
        }
        isclick = true;

        Debug.Log("save8");
        savecanvas.SetActive(true);

        // When isnone is true, it writes s and index9 = 11. On load, index9 sets isscene10 to 11,
        // then the later s block sets it to 11 again and adds isscene11 = 12 and START.isload11.
        // Otherwise it writes index8 = 10, which restores isscene10 = 10.
        if (checkenemy.isnone)
        {
            PlayerPrefs.SetInt("s", 1);
            PlayerPrefs.SetInt("index9",11);
        }
        else
        {
            PlayerPrefs.SetInt("index8", 10);
        }
         
        if (START.isload4)
        {
            PlayerPrefs.SetInt("skill4",5);

        }

        if (START.isload5)
        {
            PlayerPrefs.SetInt("skill5", 6);
        }
        if (START.isload6)
        {
            PlayerPrefs.SetInt("skill6" ,7);
        }

        if (START.isload7)
        {
            PlayerPrefs.SetInt("skill7", 8);
        }

    }

    /// <summary>
    /// save9 through save15 only show the canvas and store one key, s through s6, with 1; they
    /// write no cw or skill keys and leave isclick alone. Each s key fills isscene fields from
    /// isscene11 upward. For example, s3 gives isscene11 to isscene14 the values 12, 13, 14 and 15.
    /// </summary>
    public void save9()
    {
        savecanvas.SetActive(true);
        PlayerPrefs.SetInt("s", 1);
        
    }

    public void save10()
    {
        savecanvas.SetActive(true);
        PlayerPrefs.SetInt("s1", 1);
    }
    public void save11()
    {
        savecanvas.SetActive(true);
        PlayerPrefs.SetInt("s2", 1);
    }
    public void save12()
    {
        savecanvas.SetActive(true);
        PlayerPrefs.SetInt("s3", 1);
    }
    public void save13()
    {
        savecanvas.SetActive(true);
        PlayerPrefs.SetInt("s4", 1);
    }
    public void save14()
    {
        savecanvas.SetActive(true);
        PlayerPrefs.SetInt("s5", 1);
    }
    public void save15()
    {
        savecanvas.SetActive(true);
        PlayerPrefs.SetInt("s6", 1);
    }
    /// <summary>
    /// If checkenemy.isnone is true, it writes s7 and returns before s8; otherwise it writes only
    /// s8. On load, both keys set isscene11 to isscene17 to 12 through 18, and s8 also sets
    /// isscene18 = 20. Neither sets a START flag, and the stored 10 of s8 is never read.
    /// </summary>
    public void save16()
    {
        savecanvas.SetActive(true);
        if (checkenemy.isnone)
        {
            PlayerPrefs.SetInt("s7", 1);
            return;
        }
        PlayerPrefs.SetInt("s8", 10);
    }
    /// <summary>
    /// Restores every saved value into the statics and then loads the next scene; load1 restores
    /// the same state without changing scene.
    /// </summary>
    public void load()
    {
        loadindex();
    }

    public void load1()
    {
        loadindex1();
    }
    /// <summary>
    /// Tests keys with HasKey in progress order, so when several checkpoints are stored, later
    /// blocks overwrite fields set by earlier ones. With index1 (3) and index4 (6) both stored,
    /// isscene3 first becomes 3, then index4 sets isscene2 to isscene5 to 2 through 5 and isscene6
    /// to 6. START flags are only ever assigned true, so a flag that is already true stays true
    /// when its key is missing.
    /// </summary>
    void loadindex()
    {
        
        Debug.Log("START.isblue"+START.isblue);
        // cw restores isblue together with iscw1 and isconfirm; cw1 restores isstar with iscw2.
        if (PlayerPrefs.HasKey("cw"))
        {
            Debug.Log("enter cw");
            START.isblue = true;
            START.iscw1 = true;
            START.isconfirm = true;
            Debug.Log("cwin");
        }
        if (PlayerPrefs.HasKey("cw1"))
        {
            START.isstar = true;
            START.iscw2 = true;
            Debug.Log("cwin");
        }
        Debug.Log("load3" + player.isscene3);
        // For i and index1 to index9, except index2, the stored number goes into the newest
        // isscene field. The save methods store the field's own number, e.g. index5 = 7 becomes
        // isscene7 = 7.
        if (PlayerPrefs.HasKey("i"))
        {
            Debug.Log("it is you");
            player.isscene2 = 2;
            player.isscene3 = 3;
            player.isscene4 = PlayerPrefs.GetInt("i");
        }
        if (PlayerPrefs.HasKey("index1"))
        {
            Debug.Log("load3");
            player.isscene2 = 2;
            player.isscene3 = PlayerPrefs.GetInt("index1");

        }
        if (PlayerPrefs.HasKey("index2"))
        {
            Debug.Log("load2");
            player.isscene2 = 2;
            Debug.Log("index2 isscene3" + player.isscene3);
        }
        // A key named isscene sets isscene1 to 1; none of the save methods in this class write
        // that key.
        if (PlayerPrefs.HasKey("isscene"))
        {
            Debug.Log("load2");
            player.isscene1 = 1;
            Debug.Log("index2 isscene3" + player.isscene3);
        }
        if (PlayerPrefs.HasKey("index3"))
        {
            player.isscene2= 2;
            player.isscene3 = 3;
            player.isscene4 = 4;
            player.isscene5 = PlayerPrefs.GetInt("index3");
        }
        if (PlayerPrefs.HasKey("index4"))
        {
            player.isscene2 = 2;
            player.isscene3 = 3;
            player.isscene4 = 4;
            player.isscene5 =5;
            player.isscene6 = PlayerPrefs.GetInt("index4");
        }
        if (PlayerPrefs.HasKey("index5"))
        {
            player.isscene2 = 2;
            player.isscene3 = 3;
            player.isscene4 = 4;
            player.isscene5 = 5;
            player.isscene6 = 6;
            player.isscene7 = PlayerPrefs.GetInt("index5");
        }
        if (PlayerPrefs.HasKey("index6"))
        {
            player.isscene2 = 2;
            player.isscene3 = 3;
            player.isscene4 = 4;
            player.isscene5 = 5;
            player.isscene6 = 6;
            player.isscene7 = 7;
            player.isscene8 = PlayerPrefs.GetInt("index6");
        }
        if (PlayerPrefs.HasKey("index7"))
        {
            player.isscene2 = 2;
            player.isscene3 = 3;
            player.isscene4 = 4;
            player.isscene5 = 5;
            player.isscene6 = 6;
            player.isscene7 = 7;
            player.isscene8 = 8;
            player.isscene9 = PlayerPrefs.GetInt("index7");
        }
        if (PlayerPrefs.HasKey("index8"))
        {
            player.isscene2 = 2;
            player.isscene3 = 3;
            player.isscene4 = 4;
            player.isscene5 = 5;
            player.isscene6 = 6;
            player.isscene7 = 7;
            player.isscene8 = 8;
            player.isscene9 = 9;
            player.isscene10 = PlayerPrefs.GetInt("index8");
        }
        if (PlayerPrefs.HasKey("index9"))
        {
            player.isscene2 = 2;
            player.isscene3 = 3;
            player.isscene4 = 4;
            player.isscene5 = 5;
            player.isscene6 = 6;
            player.isscene7 = 7;
            player.isscene8 = 8;
            player.isscene9 = 9;
            player.isscene10 = PlayerPrefs.GetInt("index9");
        }
        // Each skill key restores its START.isload flag by presence alone, matching the
        // conditional writes in the save methods.
        if (PlayerPrefs.HasKey("skill"))
        {
            START.isload = true;
        }
        if (PlayerPrefs.HasKey("skill1"))
        {
            START.isload1 = true;
        }
        if (PlayerPrefs.HasKey("skill2"))
        {
           
            
            Debug.Log("load2");
            
            START.isload2 = true;
        }
        if (PlayerPrefs.HasKey("skill3"))
        {
            Debug.Log("load3");
            
            
            START.isload3 = true;
        }
        if (PlayerPrefs.HasKey("skill4"))
        {
            Debug.Log("load4");

            START.isload4 = true; ;
        }
        if (PlayerPrefs.HasKey("skill5"))
        {
            Debug.Log("load5");
            START.isload5 = true;
            
        }
        if (PlayerPrefs.HasKey("skill6"))
        {
            Debug.Log("load6");
            START.isload6 = true;
        }
        if (PlayerPrefs.HasKey("skill7"))
        {
            Debug.Log("load8");
            START.isload7 = true;
        }
        // The s keys are checked after the index keys, so their values win. s sets isscene10 to 11
        // even if index8 set it to 10 earlier. s1 to s6 each also turn on one START flag, isload12
        // through isload17.
        if (PlayerPrefs.HasKey("s"))
        {
            player.isscene2 = 2;
            player.isscene3 = 3;
            player.isscene4 = 4;
            player.isscene5 = 5;
            player.isscene6 = 6;
            player.isscene7 = 7;
            player.isscene8 = 8;
            player.isscene9= 9;
            player.isscene10 = 11;
            player.isscene11 = 12;
            START.isload11 = true;
        }
        if (PlayerPrefs.HasKey("s1"))
        {
            player.isscene11 = 12;
            player.isscene12 = 13;
            START.isload12 = true;
        }
        if (PlayerPrefs.HasKey("s2"))
        {
            player.isscene11 = 12;
            player.isscene12 = 13;
            player.isscene13 = 14;
            START.isload13 = true;
        }
        if (PlayerPrefs.HasKey("s3"))
        {
            player.isscene11 = 12;
            player.isscene12 = 13;
            player.isscene13 = 14;
            player.isscene14 = 15;
            START.isload14 = true;
        }
        if (PlayerPrefs.HasKey("s4"))
        {
            player.isscene11 = 12;
            player.isscene12 = 13;
            player.isscene13 = 14;
            player.isscene14 = 15;
            player.isscene15 = 16;
            START.isload15 = true;
        }
        if (PlayerPrefs.HasKey("s5"))
        {
            player.isscene11 = 12;
            player.isscene12 = 13;
            player.isscene13 = 14;
            player.isscene14 = 15;
            player.isscene15 = 16;
            player.isscene16 = 17;
            START.isload16 = true;
        }
        if (PlayerPrefs.HasKey("s6"))
        {
            player.isscene11 = 12;
            player.isscene12 = 13;
            player.isscene13 = 14;
            player.isscene14 = 15;
            player.isscene15 = 16;
            player.isscene16 = 17;
            player.isscene17 = 18;
            START.isload17 = true;
        }
        if (PlayerPrefs.HasKey("s7"))
        {
            player.isscene11 = 12;
            player.isscene12 = 13;
            player.isscene13 = 14;
            player.isscene14 = 15;
            player.isscene15 = 16;
            player.isscene16 = 17;
            player.isscene17 = 18;
        }
        if (PlayerPrefs.HasKey("s8"))
        {
            player.isscene11 = 12;
            player.isscene12 = 13;
            player.isscene13 = 14;
            player.isscene14 = 15;
            player.isscene15 = 16;
            player.isscene16 = 17;
            player.isscene17 = 18;
            player.isscene18 = 20;
        }
        // Runs last so every static field is restored before the next scene starts; static fields
        // outlive the scene change, unlike scene objects. A scene must exist at buildIndex + 1 in
        // Build Settings.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }

    /// <summary>
    /// Same restore sequence as loadindex, key for key, but without the final scene load, so play
    /// continues in the active scene. A change to one copy needs the same change in the other to
    /// keep load and load1 in step.
    /// </summary>
    void loadindex1()
    {
        Debug.Log("START.isblue" + START.isblue);
        if (PlayerPrefs.HasKey("cw"))
        {
            Debug.Log("enter cw");
            START.isblue = true;
            START.iscw1 = true;
            START.isconfirm = true;
            Debug.Log("cwin");
        }
        if (PlayerPrefs.HasKey("cw1"))
        {
            START.isstar = true;
            START.iscw2 = true;
            Debug.Log("cwin");
        }
        Debug.Log("load3" + player.isscene3);
        if (PlayerPrefs.HasKey("i"))
        {
            Debug.Log("it is you");
            player.isscene2 = 2;
            player.isscene3 = 3;
            player.isscene4 = PlayerPrefs.GetInt("i");
        }
        if (PlayerPrefs.HasKey("index1"))
        {
            Debug.Log("load3");
            player.isscene2 = 2;
            player.isscene3 = PlayerPrefs.GetInt("index1");

        }
        if (PlayerPrefs.HasKey("index2"))
        {
            Debug.Log("load2");
            player.isscene2 = 2;
            Debug.Log("index2 isscene3" + player.isscene3);
        }
        if (PlayerPrefs.HasKey("isscene"))
        {
            Debug.Log("load2");
            player.isscene1 = 1;
            Debug.Log("index2 isscene3" + player.isscene3);
        }
        if (PlayerPrefs.HasKey("index3"))
        {
            player.isscene2 = 2;
            player.isscene3 = 3;
            player.isscene4 = 4;
            player.isscene5 = PlayerPrefs.GetInt("index3");
        }
        if (PlayerPrefs.HasKey("index4"))
        {
            player.isscene2 = 2;
            player.isscene3 = 3;
            player.isscene4 = 4;
            player.isscene5 = 5;
            player.isscene6 = PlayerPrefs.GetInt("index4");
        }
        if (PlayerPrefs.HasKey("index5"))
        {
            player.isscene2 = 2;
            player.isscene3 = 3;
            player.isscene4 = 4;
            player.isscene5 = 5;
            player.isscene6 = 6;
            player.isscene7 = PlayerPrefs.GetInt("index5");
        }
        if (PlayerPrefs.HasKey("index6"))
        {
            player.isscene2 = 2;
            player.isscene3 = 3;
            player.isscene4 = 4;
            player.isscene5 = 5;
            player.isscene6 = 6;
            player.isscene7 = 7;
            player.isscene8 = PlayerPrefs.GetInt("index6");
        }
        if (PlayerPrefs.HasKey("index7"))
        {
            player.isscene2 = 2;
            player.isscene3 = 3;
            player.isscene4 = 4;
            player.isscene5 = 5;
            player.isscene6 = 6;
            player.isscene7 = 7;
            player.isscene8 = 8;
            player.isscene9 = PlayerPrefs.GetInt("index7");
        }
        if (PlayerPrefs.HasKey("index8"))
        {
            player.isscene2 = 2;
            player.isscene3 = 3;
            player.isscene4 = 4;
            player.isscene5 = 5;
            player.isscene6 = 6;
            player.isscene7 = 7;
            player.isscene8 = 8;
            player.isscene9 = 9;
            player.isscene10 = PlayerPrefs.GetInt("index8");
        }
        if (PlayerPrefs.HasKey("index9"))
        {
            player.isscene2 = 2;
            player.isscene3 = 3;
            player.isscene4 = 4;
            player.isscene5 = 5;
            player.isscene6 = 6;
            player.isscene7 = 7;
            player.isscene8 = 8;
            player.isscene9 = 9;
            player.isscene10 = PlayerPrefs.GetInt("index9");
        }
        if (PlayerPrefs.HasKey("skill"))
        {
            START.isload = true;
        }
        if (PlayerPrefs.HasKey("skill1"))
        {
            START.isload1 = true;
        }
        if (PlayerPrefs.HasKey("skill2"))
        {


            Debug.Log("load2");

            START.isload2 = true;
        }
        if (PlayerPrefs.HasKey("skill3"))
        {
            Debug.Log("load3");


            START.isload3 = true;
        }
        if (PlayerPrefs.HasKey("skill4"))
        {
            Debug.Log("load4");

            START.isload4 = true; ;
        }
        if (PlayerPrefs.HasKey("skill5"))
        {
            Debug.Log("load5");
            START.isload5 = true;

        }
        if (PlayerPrefs.HasKey("skill6"))
        {
            Debug.Log("load6");
            START.isload6 = true;
        }
        if (PlayerPrefs.HasKey("skill7"))
        {
            Debug.Log("load8");
            START.isload7 = true;
        }
        if (PlayerPrefs.HasKey("s"))
        {
            player.isscene2 = 2;
            player.isscene3 = 3;
            player.isscene4 = 4;
            player.isscene5 = 5;
            player.isscene6 = 6;
            player.isscene7 = 7;
            player.isscene8 = 8;
            player.isscene9 = 9;
            player.isscene10 = 11;
            player.isscene11 = 12;
            START.isload11 = true;
        }
        if (PlayerPrefs.HasKey("s1"))
        {
            player.isscene11 = 12;
            player.isscene12 = 13;
            START.isload12 = true;
        }
        if (PlayerPrefs.HasKey("s2"))
        {
            player.isscene11 = 12;
            player.isscene12 = 13;
            player.isscene13 = 14;
            START.isload13 = true;
        }
        if (PlayerPrefs.HasKey("s3"))
        {
            player.isscene11 = 12;
            player.isscene12 = 13;
            player.isscene13 = 14;
            player.isscene14 = 15;
            START.isload14 = true;
        }
        if (PlayerPrefs.HasKey("s4"))
        {
            player.isscene11 = 12;
            player.isscene12 = 13;
            player.isscene13 = 14;
            player.isscene14 = 15;
            player.isscene15 = 16;
            START.isload15 = true;
        }
        if (PlayerPrefs.HasKey("s5"))
        {
            player.isscene11 = 12;
            player.isscene12 = 13;
            player.isscene13 = 14;
            player.isscene14 = 15;
            player.isscene15 = 16;
            player.isscene16 = 17;
            START.isload16 = true;
        }
        if (PlayerPrefs.HasKey("s6"))
        {
            player.isscene11 = 12;
            player.isscene12 = 13;
            player.isscene13 = 14;
            player.isscene14 = 15;
            player.isscene15 = 16;
            player.isscene16 = 17;
            player.isscene17 = 18;
            START.isload17 = true;
        }
        if (PlayerPrefs.HasKey("s7"))
        {
            player.isscene11 = 12;
            player.isscene12 = 13;
            player.isscene13 = 14;
            player.isscene14 = 15;
            player.isscene15 = 16;
            player.isscene16 = 17;
            player.isscene17 = 18;
        }
        if (PlayerPrefs.HasKey("s8"))
        {
            player.isscene11 = 12;
            player.isscene12 = 13;
            player.isscene13 = 14;
            player.isscene14 = 15;
            player.isscene15 = 16;
            player.isscene16 = 17;
            player.isscene17 = 18;
            player.isscene18 = 20;
        }
    }
  
}
