using UnityEngine;
using UnityEngine.SceneManagement;
/// <summary>
/// Has no behaviour; the empty Update still runs each frame.
/// </summary>
public class playerbutton : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {
      
    }
}
