// Stand-in for the Photon multiplayer service (PUN), a game's server that is not rebuilt: the
// members the game calls. Filled by issue 10 (Versus mode).
using System;

namespace Photon
{
    public class MonoBehaviour : UnityEngine.MonoBehaviour
    {
        public PhotonView photonView { get { return GetComponent<PhotonView>(); } }
    }

    public class PunBehaviour : MonoBehaviour
    {
        public virtual void OnDisconnectedFromPhoton() { }
    }
}

public class PunRPC : Attribute { }

public enum PhotonTargets { All, Others, MasterClient, AllBuffered, OthersBuffered, AllViaServer, AllBufferedViaServer }

public struct PhotonMessageInfo { }

public class PhotonPlayer
{
    public int ID { get; internal set; }
}

public class PhotonStream
{
    public bool isWriting { get; internal set; }
    public void SendNext(object obj) { throw new NotImplementedException("issue 10"); }
    public object ReceiveNext() { throw new NotImplementedException("issue 10"); }
}

public class PhotonView : Photon.MonoBehaviour
{
    public object[] instantiationData { get; set; }
    public bool isMine { get { throw new NotImplementedException("issue 10"); } }
    public void RPC(string methodName, PhotonTargets target, params object[] parameters) { throw new NotImplementedException("issue 10"); }
}

public static class PhotonNetwork
{
    public static bool isMasterClient { get { throw new NotImplementedException("issue 10"); } }
    public static PhotonPlayer player { get { throw new NotImplementedException("issue 10"); } }
}
