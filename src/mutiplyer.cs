/*
 * Connects to Photon with the project settings, then joins or creates the room named room for up
 * to four players. Once inside, it spawns a networked player prefab at a fixed point. Photon's
 * callbacks chain these three steps in that order.
 */
using UnityEngine;
using Photon.Pun;
using Photon.Realtime;
using Photon.Chat;

public class mutiplyer : MonoBehaviourPunCallbacks
{


    private void Start()
    {

        PhotonNetwork.ConnectUsingSettings();

    }

    public override void OnConnectedToMaster()
    {
        base.OnConnectedToMaster();

        PhotonNetwork.JoinOrCreateRoom("room", new RoomOptions { MaxPlayers = 4 }, null);

    }

    public override void OnJoinedRoom()
    {
        base.OnJoinedRoom();

        PhotonNetwork.Instantiate("playerbald 1 1 1", new Vector3(5,-6.95f, 0), Quaternion.identity);

    }



}
