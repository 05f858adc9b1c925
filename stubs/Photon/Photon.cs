// Stand-in for the Photon multiplayer service (PUN), a game's server that is not rebuilt: one
// in-process room service holding the local client and one remote player that the host acts for
// (StandIn.RemotePlayer). What the local client sends to the others is printed as [photon] lines.
// Callbacks and RPCs sent via the server arrive on the next frame, streams at sendRateOnSerialize.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using StandIn;
using UnityEngine;

namespace Photon
{
    public class MonoBehaviour : UnityEngine.MonoBehaviour
    {
        public PhotonView photonView { get { return GetComponent<PhotonView>(); } }
    }

    /// <summary>The callbacks, called by name on every active behaviour.</summary>
    public class PunBehaviour : MonoBehaviour
    {
        public virtual void OnConnectedToMaster() { }
        public virtual void OnJoinedRoom() { }
        public virtual void OnPhotonPlayerConnected(PhotonPlayer newPlayer) { }
        public virtual void OnPhotonPlayerDisconnected(PhotonPlayer otherPlayer) { }
        public virtual void OnDisconnectedFromPhoton() { }
    }
}

public class PunRPC : Attribute { }

public enum PhotonTargets { All, Others, MasterClient, AllBuffered, OthersBuffered, AllViaServer, AllBufferedViaServer }

public struct PhotonMessageInfo
{
    public readonly PhotonPlayer sender;
    public PhotonMessageInfo(PhotonPlayer sender) { this.sender = sender; }
}

public class PhotonPlayer
{
    public int ID { get; internal set; } = -1;
    public string NickName { get; internal set; }
    public override string ToString() { return "#" + ID + " " + NickName; }
}

public class RoomOptions { public byte MaxPlayers; }
public class TypedLobby { }

public class Room
{
    internal readonly List<PhotonPlayer> Players = new List<PhotonPlayer>();
    int LastId;
    public string Name { get; internal set; }
    public byte MaxPlayers { get; internal set; }
    public int PlayerCount { get { return Players.Count; } }
    /// <summary>The player who joined first of those still in.</summary>
    internal PhotonPlayer Master { get { return Players.OrderBy(p => p.ID).FirstOrDefault(); } }
    internal void Add(PhotonPlayer p) { p.ID = ++LastId; Players.Add(p); }
}

public class PhotonStream
{
    internal readonly List<object> Data = new List<object>();
    int Read;
    public bool isWriting { get; internal set; }
    public void SendNext(object obj) { Data.Add(obj); }
    public object ReceiveNext() { return Data[Read++]; }
}

public class PhotonView : Photon.MonoBehaviour
{
    internal int OwnerId = -1; // -1 until bound: 0 for a view of the scene, else the instantiating player's
    object[] Data;

    public object[] instantiationData { get { Bind(); return Data; } set { Bind(); Data = value; } }

    /// <summary>A view of the scene belongs to the master client.</summary>
    public bool isMine { get { Bind(); return OwnerId == 0 ? PhotonNetwork.isMasterClient : OwnerId == PhotonNetwork.player.ID; } }

    /// <summary>A view made by PhotonNetwork.Instantiate takes its owner and data while it is made, before its Awake reads them.</summary>
    internal void Bind()
    {
        if (OwnerId >= 0) return;
        OwnerId = PhotonNetwork.Making.Key;
        Data = PhotonNetwork.Making.Value;
    }

    public void RPC(string methodName, PhotonTargets target, params object[] parameters)
    {
        if (!PhotonNetwork.inRoom)
        {
            Debug.LogError("RPC " + methodName + " can't be sent outside a room");
            return;
        }
        bool local = target.ToString().StartsWith("All") || target == PhotonTargets.MasterClient && PhotonNetwork.isMasterClient;
        if (!local || target != PhotonTargets.MasterClient)
            PhotonNetwork.Send("RPC " + name + "." + methodName + "(" + PhotonNetwork.Join(parameters) + ") to " + target);
        if (!local) return;
        if (target.ToString().EndsWith("ViaServer")) PhotonNetwork.Post(() => Receive(methodName, parameters, PhotonNetwork.player));
        else Receive(methodName, parameters, PhotonNetwork.player);
    }

    /// <summary>The [PunRPC] method of that name on this view's object.</summary>
    internal MethodInfo Find(string method, out UnityEngine.MonoBehaviour target)
    {
        foreach (UnityEngine.MonoBehaviour mb in GetComponents<UnityEngine.MonoBehaviour>())
        {
            MethodInfo m = mb.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            target = mb;
            if (m != null && m.IsDefined(typeof(PunRPC), true)) return m;
        }
        target = null;
        return null;
    }

    /// <summary>Calls the RPC, with the sender's info as last argument when the method takes one.</summary>
    internal void Receive(string method, object[] args, PhotonPlayer sender)
    {
        if (this == null) return;
        MethodInfo m = Find(method, out UnityEngine.MonoBehaviour target);
        if (m == null)
        {
            Debug.LogError("RPC method " + method + " not found on " + name);
            return;
        }
        ParameterInfo[] ps = m.GetParameters();
        if (ps.Length > 0 && ps[ps.Length - 1].ParameterType == typeof(PhotonMessageInfo))
            args = args.Concat(new object[] { new PhotonMessageInfo(sender) }).ToArray();
        try { m.Invoke(target, args); }
        catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
    }
}

public static class PhotonNetwork
{
    internal static KeyValuePair<int, object[]> Making;
    /// <summary>Views made by Instantiate, the local client's and the remote player's.</summary>
    internal static readonly List<PhotonView> Made = new List<PhotonView>();
    /// <summary>A room the remote player made and waits in for the local client.</summary>
    internal static Room Waiting;
    static readonly Queue<Action> Pending = new Queue<Action>();
    static GameObject Mono;
    static float SinceSerialize, NextPrint;

    public static int sendRateOnSerialize = 10;
    public static bool connected { get; private set; }
    public static PhotonPlayer player { get; private set; } = new PhotonPlayer();
    public static string playerName { get { return player.NickName; } set { player.NickName = value; } }
    public static Room room { get; private set; }
    public static bool inRoom { get { return room != null; } }
    public static bool isMasterClient { get { return room != null && room.Master == player; } }
    public static PhotonPlayer[] otherPlayers { get { return room == null ? new PhotonPlayer[0] : room.Players.Where(p => p != player).ToArray(); } }

    public static bool ConnectUsingSettings(string gameVersion)
    {
        Engine.Trace("photon", "connected, version " + gameVersion);
        connected = true;
        Post(() => Runtime.Broadcast("OnConnectedToMaster"));
        return true;
    }

    /// <summary>Joins the remote player's waiting room of that name, else makes the room.</summary>
    public static bool JoinOrCreateRoom(string roomName, RoomOptions roomOptions, TypedLobby typedLobby)
    {
        if (!connected || room != null) return false;
        bool join = Waiting != null && Waiting.Name == roomName;
        room = join ? Waiting : new Room { Name = roomName, MaxPlayers = roomOptions.MaxPlayers };
        if (join) Waiting = null;
        room.Add(player);
        Send((join ? "joined room " : "created room ") + roomName + " as " + player);
        Post(() => Runtime.Broadcast("OnJoinedRoom"));
        return true;
    }

    /// <summary>Leaves the room, removing what was instantiated in it; the remote player stays in it.</summary>
    public static bool LeaveRoom()
    {
        if (room == null) return false;
        Send("left room " + room.Name);
        Clean(v => true);
        room.Players.Remove(player);
        if (room.PlayerCount > 0) Waiting = room;
        room = null;
        player.ID = -1;
        return true;
    }

    public static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation, byte group, object[] data)
    {
        if (room == null)
        {
            Debug.LogError("Instantiate of " + prefabName + " outside a room");
            return null;
        }
        Send("instantiate " + prefabName + " [" + Join(data) + "]");
        return Make(player, prefabName, position, rotation, data);
    }

    internal static GameObject Make(PhotonPlayer owner, string prefabName, Vector3 position, Quaternion rotation, object[] data)
    {
        Making = new KeyValuePair<int, object[]>(owner.ID, data);
        try
        {
            GameObject go = UnityEngine.Object.Instantiate(Resources.Load<GameObject>(prefabName), position, rotation);
            foreach (PhotonView v in go.GetComponentsInChildren<PhotonView>())
            {
                v.Bind();
                Made.Add(v);
            }
            return go;
        }
        finally { Making = default; }
    }

    internal static void Clean(Func<PhotonView, bool> which)
    {
        foreach (PhotonView v in Made.Where(which).ToArray())
        {
            Made.Remove(v);
            if (v != null) UnityEngine.Object.Destroy(v.gameObject);
        }
    }

    internal static void Send(string what) { Engine.Trace("photon", "send: " + what); }

    internal static string Join(IEnumerable<object> values)
    {
        return values == null ? "" : string.Join(", ", values.Select(v => Convert.ToString(v, CultureInfo.InvariantCulture)));
    }

    /// <summary>Runs on the next frame, as an answer from the server does.</summary>
    internal static void Post(Action action)
    {
        if (Mono == null)
        {
            Mono = new GameObject("PhotonMono");
            UnityEngine.Object.DontDestroyOnLoad(Mono);
            Mono.AddComponent<PhotonMono>();
        }
        Pending.Enqueue(action);
    }

    /// <summary>Each frame: what arrived, then the streams of the views at the send rate.</summary>
    internal static void Tick()
    {
        for (int n = Pending.Count; n > 0; n--) Pending.Dequeue()();
        SinceSerialize += Time.unscaledDeltaTime;
        if (room == null || SinceSerialize < 1f / sendRateOnSerialize) return;
        SinceSerialize = 0f;
        foreach (PhotonView v in Made.ToArray())
        {
            if (v == null || !v.isMine && RemotePlayer.Stream == null) continue;
            var stream = new PhotonStream { isWriting = v.isMine };
            if (!v.isMine) stream.Data.AddRange(RemotePlayer.Stream);
            foreach (UnityEngine.MonoBehaviour mb in v.GetComponents<UnityEngine.MonoBehaviour>())
                Runtime.Send(mb, "OnPhotonSerializeView", stream, new PhotonMessageInfo(v.isMine ? player : RemotePlayer.Player));
            if (v.isMine && Time.realtimeSinceStartup >= NextPrint)
            {
                // One line a second of the stream sent ten times a second.
                Send("stream " + v.name + " " + Join(stream.Data));
                NextPrint = Time.realtimeSinceStartup + 1f;
            }
        }
    }

    /// <summary>Forgets the connection, the rooms and the players (a new engine start).</summary>
    internal static void Reset()
    {
        connected = false;
        room = Waiting = null;
        player = new PhotonPlayer();
        Made.Clear();
        Pending.Clear();
        Mono = null;
        SinceSerialize = NextPrint = 0f;
        RemotePlayer.Player = null;
        RemotePlayer.Stream = null;
    }
}

class PhotonMono : UnityEngine.MonoBehaviour
{
    void Update() { PhotonNetwork.Tick(); }
}

namespace StandIn
{
    /// <summary>The host acting for the one remote player: joins a room, instantiates, streams, sends RPCs, leaves.</summary>
    public static class RemotePlayer
    {
        internal static PhotonPlayer Player;
        /// <summary>What the remote player's views stream, read by its puppets at the send rate.</summary>
        internal static object[] Stream;

        static Room Room { get { return PhotonNetwork.room != null && PhotonNetwork.room.Players.Contains(Player) ? PhotonNetwork.room : null; } }

        /// <summary>Joins the local client's room; given a room the local client is not in, makes it and waits there.</summary>
        public static void Join(string name, string roomName = null)
        {
            Room room = PhotonNetwork.room;
            if (Player != null || (room == null ? roomName == null : roomName != null && roomName != room.Name || room.PlayerCount >= room.MaxPlayers))
                throw new ArgumentException("the remote player can't join " + (roomName ?? "the local client's room"));
            PhotonPlayer p = Player = new PhotonPlayer { NickName = name };
            if (room == null) room = PhotonNetwork.Waiting = new Room { Name = roomName, MaxPlayers = 2 };
            room.Add(p);
            Engine.Trace("photon", "remote " + p + " joined room " + room.Name);
            if (room == PhotonNetwork.room) PhotonNetwork.Post(() => Runtime.Broadcast("OnPhotonPlayerConnected", p));
        }

        /// <summary>What the remote player's PhotonNetwork.Instantiate makes on this client.</summary>
        public static GameObject Instantiate(string prefabName, params object[] data)
        {
            if (Room == null) throw new ArgumentException("the remote player is not in the room");
            return PhotonNetwork.Make(Player, prefabName, Vector3.zero, Quaternion.identity, data);
        }

        public static void SetStream(params object[] values) { Stream = values; }

        /// <summary>An RPC to the remote player's view, else the scene's, holding that method; words are converted to its parameters.</summary>
        public static void Rpc(string method, params string[] words)
        {
            if (Room == null) throw new ArgumentException("the remote player is not in the room");
            PhotonView view = Runtime.LiveBehaviours().OfType<PhotonView>().Where(v => v.Find(method, out _) != null)
                .OrderBy(v => v.OwnerId == Player.ID ? 0 : v.OwnerId == 0 ? 1 : 2).FirstOrDefault();
            if (view == null) throw new ArgumentException("no view has the RPC " + method);
            ParameterInfo[] ps = view.Find(method, out _).GetParameters().Where(p => p.ParameterType != typeof(PhotonMessageInfo)).ToArray();
            if (words.Length != ps.Length) throw new ArgumentException(method + " takes " + ps.Length + " arguments");
            view.Receive(method, words.Select((w, i) => Parse(w, ps[i].ParameterType)).ToArray(), Player);
        }

        /// <summary>Leaves the room: its objects go, and the local client hears of it.</summary>
        public static void Leave()
        {
            PhotonPlayer p = Player;
            if (p == null) throw new ArgumentException("no remote player");
            Room room = Room;
            Player = null;
            Stream = null;
            if (room == null)
            {
                PhotonNetwork.Waiting = null;
                return;
            }
            room.Players.Remove(p);
            PhotonNetwork.Clean(v => v.OwnerId == p.ID);
            Engine.Trace("photon", "remote " + p + " left room " + room.Name);
            PhotonNetwork.Post(() => Runtime.Broadcast("OnPhotonPlayerDisconnected", p));
        }

        /// <summary>A word as a value of that type (a Vector3 as x,y,z; a name for an int as its animator hash), or untyped: bool, int, float or text.</summary>
        public static object Parse(string word, Type type = null)
        {
            CultureInfo inv = CultureInfo.InvariantCulture;
            if (type == typeof(Vector3))
            {
                float[] n = word.Split(',').Select(s => float.Parse(s, inv)).ToArray();
                return new Vector3(n[0], n[1], n[2]);
            }
            if (type == null) return bool.TryParse(word, out bool b) ? b : int.TryParse(word, out int i) ? i : float.TryParse(word, NumberStyles.Float, inv, out float f) ? (object)f : word;
            if (type == typeof(int) && !int.TryParse(word, out _)) return Animator.StringToHash(word);
            return Convert.ChangeType(word, type, inv);
        }
    }
}
