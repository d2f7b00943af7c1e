/*
 * Hides the ready panel, then spawns a networked player through Photon, at a fixed position, for
 * each character flag set in START.
 */
using UnityEngine;
using Photon.Pun;

public class Gamemanage : MonoBehaviour
{
    public GameObject ready;
    public void readyplay() {
        ready.SetActive(false);
        if (START.isbald) {
            PhotonNetwork.Instantiate("playerbald 1 1 1",new Vector3(5f,-6.95f,0f),Quaternion.identity);
        }
        if (START.iscucu) {
            PhotonNetwork.Instantiate("playercucumber 1 1 1",new Vector3(1f,-6.95f,0f),Quaternion.identity);
        }
    }
}
