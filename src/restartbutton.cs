/*
 * Puts the static state shared across classes back to its starting values and reloads the active
 * scene by build index. It then sets timeScale to 1, undoing a pause, and hides the canvas.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class restartbutton : MonoBehaviour
{
    public GameObject canvas;
    public void restart(){
        CameraShake.isshakeCamera = false;
        player.iswudi = false;
        player.iscanmove = true;
        spriterend.isrestart = false;
        explisionforce.sum = -1;
        explisionforce.whalesum = -1;
        explisionforce.capsum = -1;
        explisionforce.cucumbersum = -1;
        explisionforce.baldsum = -1;
        explisionforce.guysum = -1;
        inputsite.angle = 0;
        hinput.horizontalpower = 0;
        verticalinput.verticalpower = 0;
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        Time.timeScale = 1;
        canvas.SetActive(false);
    }
}
