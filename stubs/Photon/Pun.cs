// Stand-in for Photon PUN 2 and the Photon cloud: a server in this process. Its answers reach the game
// as Photon's do, after a round trip of two frames, through callbacks at the start of a frame to every live MonoBehaviourPunCallbacks.
// PhotonCloud is for the host and the tests: another player's room, another player joining this room.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Photon.Realtime;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Photon.Pun
{
    public enum RpcTarget { All }

    [AttributeUsage(AttributeTargets.Method)]
    public class PunRPC : Attribute { }

    public struct PhotonMessageInfo { }

    public interface IPunObservable
    {
        void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info);
    }

    public class PhotonStream
    {
        List<object> data;
        int read;
        public PhotonStream(bool write, object[] incomingData)
        {
            IsWriting = write;
            data = new List<object>(incomingData ?? new object[0]);
        }
        public bool IsWriting { get; }
        public void SendNext(object obj) => data.Add(obj);
        public object ReceiveNext() => data[read++];
        public object[] ToArray() => data.ToArray();
    }

    public class PhotonTransformView : MonoBehaviour { }

    public class PhotonView : MonoBehaviour
    {
        public int ViewID;
        public Player Owner;
        public bool IsMine => Owner == null ? !PhotonNetwork.IsConnected || PhotonNetwork.IsMasterClient : Owner == PhotonNetwork.LocalPlayer;

        void Awake()
        {
            if (ViewID == 0) ViewID = ++PhotonNetwork.lastViewId;
        }

        /// <summary>
        /// This stub runs the matching [PunRPC] methods only on this object's own scripts, at once
        /// and whatever the target, and sends nothing; PUN delivers RPCs to the clients the target
        /// names.
        /// </summary>
        public void RPC(string methodName, RpcTarget target, params object[] parameters)
        {
            foreach (var b in gameObject.components.OfType<MonoBehaviour>().ToArray())
                foreach (var m in b.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    if (m.Name == methodName && m.IsDefined(typeof(PunRPC)) && m.GetParameters().Length == parameters.Length)
                        Engine.Safe(() => m.Invoke(b, parameters));
        }

        /// <summary>
        /// Ownership passes at once here, while in PUN the request goes to the owner and the view's
        /// ownership option decides it.
        /// </summary>
        public void RequestOwnership() => Owner = PhotonNetwork.LocalPlayer;

        public static PhotonView Find(int viewID) => PhotonNetwork.PhotonViews.FirstOrDefault(v => v.ViewID == viewID);
    }

    public static class PhotonExtensions
    {
        public static PhotonView GetPhotonView(this GameObject go) => go.GetComponent<PhotonView>();
        public static PhotonView GetPhotonView(this Component component) => component.GetComponent<PhotonView>();
    }

    public class MonoBehaviourPunCallbacks : MonoBehaviour
    {
        public PhotonView photonView => GetComponentInParent<PhotonView>();
        public virtual void OnConnectedToMaster() { }
        public virtual void OnDisconnected(DisconnectCause cause) { }
        public virtual void OnJoinedLobby() { }
        public virtual void OnLeftLobby() { }
        public virtual void OnRoomListUpdate(List<RoomInfo> roomList) { }
        public virtual void OnCreatedRoom() { }
        public virtual void OnCreateRoomFailed(short returnCode, string message) { }
        public virtual void OnJoinedRoom() { }
    }

    public static class PhotonNetwork
    {
        static List<(int due, Action answer)> answers = new List<(int, Action)>();
        static bool ready;
        internal static int lastViewId;
        public static Player LocalPlayer = new Player { ActorNumber = 1 };
        /// <summary>
        /// Setting this has no effect here; in PUN it switches to offline mode and raises
        /// OnConnectedToMaster.
        /// </summary>
        public static bool OfflineMode;
        public static bool IsConnected { get; private set; }
        public static bool IsConnectedAndReady => IsConnected && ready;
        public static Room CurrentRoom { get; private set; }
        public static bool InRoom => CurrentRoom != null;
        public static bool IsMasterClient => InRoom && CurrentRoom.master == LocalPlayer;
        public static string NickName { get => LocalPlayer.NickName; set => LocalPlayer.NickName = value; }
        public static PhotonView[] PhotonViews => Object.FindObjectsOfType<PhotonView>();

        static PhotonNetwork() => Engine.frameStarted += () =>
        {
            var now = answers.Where(a => a.due <= Time.frameCount).ToArray();
            answers.RemoveAll(now.Contains);
            foreach (var (due, answer) in now) answer();
        };

        static void Answer(Action state, Action<MonoBehaviourPunCallbacks> callback) => answers.Add((Time.frameCount + 2, () =>
        {
            state?.Invoke();
            foreach (var c in Object.FindObjectsOfType<MonoBehaviourPunCallbacks>()) if (c.enabled) Engine.Safe(() => callback(c));
        }));

        public static bool ConnectUsingSettings()
        {
            IsConnected = true;
            Answer(() => ready = true, c => c.OnConnectedToMaster());
            return true;
        }

        /// <summary>
        /// No OnDisconnected callback is raised here, unlike PUN.
        /// </summary>
        public static void Disconnect()
        {
            IsConnected = ready = false;
            CurrentRoom = null;
            answers.Clear();
        }

        public static bool JoinLobby()
        {
            Answer(null, c => c.OnJoinedLobby());
            Answer(null, c => c.OnRoomListUpdate(PhotonCloud.rooms.Where(r => r.IsVisible).Cast<RoomInfo>().ToList()));
            return true;
        }

        public static bool LeaveLobby()
        {
            Answer(null, c => c.OnLeftLobby());
            return true;
        }

        public static bool CreateRoom(string roomName, RoomOptions roomOptions, TypedLobby typedLobby)
        {
            var room = new Room
            {
                Name = string.IsNullOrEmpty(roomName) ? Guid.NewGuid().ToString() : roomName, PlayerCount = 1,
                MaxPlayers = roomOptions.MaxPlayers, IsVisible = roomOptions.IsVisible, master = LocalPlayer
            };
            PhotonCloud.rooms.Add(room);
            Answer(() => CurrentRoom = room, c => c.OnCreatedRoom());
            Answer(null, c => c.OnJoinedRoom());
            return true;
        }

        /// <summary>
        /// Here an unknown room gives false at once and a full room is not refused; in PUN the call
        /// returns true and a failure arrives later through OnJoinRoomFailed.
        /// </summary>
        public static bool JoinRoom(string roomName)
        {
            var room = PhotonCloud.rooms.FirstOrDefault(r => r.Name == roomName);
            if (room == null) return false;
            room.PlayerCount++;
            Answer(() => CurrentRoom = room, c => c.OnJoinedRoom());
            return true;
        }

        /// <summary>
        /// group and data are ignored and no room is required here; PUN passes data to the new
        /// object as instantiation data and refuses to instantiate outside a room unless offline.
        /// </summary>
        public static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation, byte group = 0, object[] data = null) =>
            Spawn(prefabName, position, rotation, LocalPlayer);

        internal static GameObject Spawn(string prefabName, Vector3 position, Quaternion rotation, Player owner)
        {
            var go = Object.Instantiate(Resources.Load<GameObject>(prefabName));
            go.transform.position = position;
            go.transform.rotation = rotation;
            foreach (var view in Engine.Tree(go).SelectMany(g => g.components).OfType<PhotonView>()) view.Owner = owner;
            return go;
        }

        public static void Destroy(PhotonView targetView) => Object.Destroy(targetView.gameObject);
        public static void Destroy(GameObject targetGo) => Object.Destroy(targetGo);
    }

    public static class PhotonCloud
    {
        internal static List<Room> rooms = new List<Room>();
        static int actors = 1;

        public static void AddRoom(string name, int players) =>
            rooms.Add(new Room { Name = name, PlayerCount = players, MaxPlayers = 5, IsVisible = true, master = new Player { ActorNumber = ++actors } });

        public static GameObject Join(string nickName)
        {
            PhotonNetwork.CurrentRoom.PlayerCount++;
            var avatar = PhotonNetwork.Spawn("Player", Vector3.zero, Quaternion.identity, new Player { ActorNumber = ++actors, NickName = nickName });
            avatar.name = nickName;
            return avatar;
        }

        public static void Reset()
        {
            rooms.Clear();
            Photon.Chat.ChatClient.channels.Clear();
            PhotonNetwork.Disconnect();
        }
    }
}

namespace Photon.Pun.UtilityScripts { }

namespace Photon.Realtime
{
    public class Player
    {
        public int ActorNumber;
        public string NickName = "";
        public override string ToString() => "#" + ActorNumber + " '" + NickName + "'";
    }

    public class RoomInfo
    {
        public string Name;
        public int PlayerCount, MaxPlayers;
    }

    public class Room : RoomInfo
    {
        public bool IsVisible;
        internal Player master;
    }

    public class RoomOptions
    {
        public int MaxPlayers;
        public bool IsVisible = true;
    }

    public class TypedLobby { }

    public enum DisconnectCause { None }
}

namespace ExitGames.Client.Photon
{
    public enum DebugLevel { OFF, ERROR, WARNING, INFO, ALL }
    public enum ConnectionProtocol { Udp, Tcp }
}
