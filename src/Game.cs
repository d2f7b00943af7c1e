using UnityEngine;

/// <summary>
/// Shows the canvas once another component raises the static restart flag; it never hides the
/// canvas again.
/// </summary>
public class Game : MonoBehaviour {
    public GameObject caanvas;

    void check() {
        if (spriterend.isrestart) {
            caanvas.SetActive(true);
        }
    }
    // Update is called once per frame
    void Update () {
        check();
    }
}
