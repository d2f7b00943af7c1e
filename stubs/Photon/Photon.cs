// Stand-in for Photon PUN 2 and its cloud server (Photon.Pun, Photon.Realtime, Photon.Chat,
// ExitGames.Client.Photon): not Photon's code, a plain replacement that keeps the server in this
// process. Connecting and joining answer on the next frame; Instantiate, in a room only, clones the
// prefab the host registered under that name, owned by the local player; NewClient starts another client.
using System;
using System.Collections.Generic;
using System.Linq;
using Photon.Realtime;
using UnityEngine;

namespace ExitGames.Client.Photon
{
    public class Hashtable : Dictionary<object, object> { }
}

namespace Photon.Chat
{
    /// <summary>Not called: only here so that the namespace a script names exists.</summary>
    public class ChatClient { }
}

namespace Photon.Realtime
{
    public class Player
    {
        public string NickName { get; set; }
    }
    public class RoomOptions
    {
        public int MaxPlayers;
    }
    public class TypedLobby { }
    public class Room
    {
        public string Name { get; internal set; }
        public int MaxPlayers { get; internal set; }
        public int PlayerCount => Players.Count;
        internal readonly List<Player> Players = new List<Player>();
    }
}

namespace Photon.Pun
{
    public class PhotonView : MonoBehaviour
    {
        public Player Owner { get; internal set; }
        public bool IsMine => Owner == PhotonNetwork.LocalPlayer;
    }

    public class MonoBehaviourPun : MonoBehaviour
    {
        public PhotonView photonView => GetComponent<PhotonView>();
    }

    public class MonoBehaviourPunCallbacks : MonoBehaviourPun
    {
        public virtual void OnConnectedToMaster() { }
        public virtual void OnJoinedRoom() { }
    }

    public static class PhotonNetwork
    {
        static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        static readonly Dictionary<string, Room> rooms = new Dictionary<string, Room>();
        static readonly List<Action> replies = new List<Action>();

        public static Player LocalPlayer { get; private set; } = new Player();
        public static string NickName { get => LocalPlayer.NickName; set => LocalPlayer.NickName = value; }
        public static bool IsConnected { get; private set; }
        public static Room CurrentRoom { get; private set; }

        /// <summary>The host's call: registers a prefab under the name PUN would load from Resources.</summary>
        public static void AddPrefab(string prefabName, GameObject prefab) => prefabs[prefabName] = prefab;

        /// <summary>The host's call: a copy owned by another player (the remote side of a game).</summary>
        public static GameObject InstantiateRemote(string prefabName, Vector3 position, Quaternion rotation, string nickName)
            => Spawn(prefabName, position, rotation, new Player { NickName = nickName });

        /// <summary>The host's call: another client starts (a new local player, not connected); the server keeps its rooms.</summary>
        public static void NewClient() { IsConnected = false; CurrentRoom = null; LocalPlayer = new Player(); }

        public static bool ConnectUsingSettings()
        {
            replies.Add(() => { IsConnected = true; Callback(c => c.OnConnectedToMaster()); });
            return true;
        }

        public static bool JoinOrCreateRoom(string roomName, RoomOptions roomOptions, TypedLobby typedLobby, string[] expectedUsers = null)
        {
            if (!IsConnected || CurrentRoom != null) return false;
            replies.Add(() =>
            {
                if (!rooms.TryGetValue(roomName, out Room room))
                    rooms[roomName] = room = new Room { Name = roomName, MaxPlayers = roomOptions?.MaxPlayers ?? 0 };
                if (room.MaxPlayers > 0 && room.PlayerCount >= room.MaxPlayers) return;
                room.Players.Add(LocalPlayer);
                CurrentRoom = room;
                Callback(c => c.OnJoinedRoom());
            });
            return true;
        }

        public static bool LeaveRoom()
        {
            if (CurrentRoom == null) return false;
            CurrentRoom.Players.Remove(LocalPlayer);
            CurrentRoom = null;
            return true;
        }

        /// <summary>Refused (an error, and null) while the client is in no room, as PUN does.</summary>
        public static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation, byte group = 0, object[] data = null)
        {
            if (CurrentRoom == null) { Console.Error.WriteLine("PhotonNetwork.Instantiate: " + prefabName + " can't be instantiated outside a room"); return null; }
            return Spawn(prefabName, position, rotation, LocalPlayer);
        }

        static GameObject Spawn(string prefabName, Vector3 position, Quaternion rotation, Player owner)
        {
            if (!prefabs.TryGetValue(prefabName, out GameObject prefab))
                throw new ArgumentException("PhotonNetwork.Instantiate: no prefab named " + prefabName);
            bool active = prefab.activeSelf;
            prefab.SetActive(false); // the copy wakes only once its view has its owner, so Awake reads IsMine
            GameObject go = UnityEngine.Object.Instantiate(prefab, position, rotation);
            prefab.SetActive(active);
            PhotonView view = go.GetComponent<PhotonView>();
            if (view != null) view.Owner = owner;
            go.SetActive(active);
            return go;
        }

        static void Callback(Action<MonoBehaviourPunCallbacks> call)
        {
            foreach (var c in Engine.LiveComponents<MonoBehaviourPunCallbacks>().Where(c => c.enabled)) call(c);
        }

        /// <summary>Delivers the server's replies at the start of a frame.</summary>
        internal static void Tick()
        {
            var now = replies.ToList();
            replies.Clear();
            foreach (Action a in now) a();
        }

        internal static void Reset()
        {
            prefabs.Clear(); rooms.Clear(); replies.Clear();
            IsConnected = false; CurrentRoom = null; LocalPlayer = new Player();
        }
    }
}
