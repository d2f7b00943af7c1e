/*
 * Keeps the first video object alive across scene loads and destroys any later duplicate.
 */
using UnityEngine;

public class video : MonoBehaviour
{
    public static video _instance;
    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
        else if (_instance != this)
        {
            Destroy(gameObject);
        }
        DontDestroyOnLoad(gameObject);
    }
}
