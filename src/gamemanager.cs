using UnityEngine;
using UnityEngine.SceneManagement;

public class gamemanager : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        DontDestroyOnLoad(this.gameObject);
    }
    public static void save()
    {
        // Stored as a float, so it must be read back with GetFloat.
        PlayerPrefs.SetFloat("index", SceneManager.GetActiveScene().buildIndex);
        PlayerPrefs.Save();
    }
}
