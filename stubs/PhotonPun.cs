// Stand-in for the Photon client (PUN): one client, whose room is held in this process.
using System;
using System.Linq;
using UnityEngine;

namespace Photon.Pun;

public enum RpcTarget { AllBuffered, AllViaServer }
public class PunRPC : Attribute { }
public class Player { public string NickName; }

public static class PhotonNetwork
{
    public static int SendRate, SerializationRate;
    public static bool IsMasterClient;
    public static readonly Player LocalPlayer = new Player();
    // Set by the host: the object for a prefab's name.
    public static Func<string, GameObject> PrefabPool;

    public static void ConnectUsingSettings() => Callbacks(c => c.OnConnectedToMaster());
    public static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation) => PrefabPool(prefabName);
    public static void LeaveRoom(bool becomeInactive) => IsMasterClient = false;

    public static void JoinRandomOrCreateRoom()
    {
        IsMasterClient = true;
        Callbacks(c => c.OnJoinedRoom());
    }

    private static void Callbacks(Action<MonoBehaviourPunCallbacks> call)
    {
        GameObject.AllComponents().OfType<MonoBehaviourPunCallbacks>().ToList().ForEach(call);
    }
}

public class PhotonView : MonoBehaviour
{
    // One client, so every target is this one.
    public void RPC(string methodName, RpcTarget target, params object[] parameters)
    {
        gameObject.components.ForEach(c => c.Call(methodName, parameters));
    }
}

public class MonoBehaviourPunCallbacks : MonoBehaviour
{
    public PhotonView photonView => GetComponent<PhotonView>();
    public virtual void OnConnectedToMaster() { }
    public virtual void OnJoinedRoom() { }
}
