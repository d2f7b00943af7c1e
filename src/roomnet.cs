/*
 * Connects with the project settings on Start. Once at the master server it joins or creates the
 * room "room" for up to 4 players, and on joining it network-instantiates "NPC 2" at (0.25, -4.25)
 * for this client.
 */
using Photon.Pun;
using Photon.Realtime;
using UnityEngine;

public class roomnet : MonoBehaviourPunCallbacks
{
    // Start is called before the first frame update
    void Start()
    {
        PhotonNetwork.ConnectUsingSettings();

    }

    public override void OnConnectedToMaster()
    {
        base.OnConnectedToMaster();
        Debug.Log("lhh");
        PhotonNetwork.JoinOrCreateRoom("room",new RoomOptions{MaxPlayers = 4},null,null);
    }


    public override void OnJoinedRoom()
    {
        base.OnJoinedRoom();
        PhotonNetwork.Instantiate("NPC 2",new Vector3(0.25f, -4.25f, 0),Quaternion.identity,0,null);
    }

    void LeaveRoom()
    {
        PhotonNetwork.LeaveRoom();
    }
    // Update is called once per frame
    void Update()
    {
        
    }
}
