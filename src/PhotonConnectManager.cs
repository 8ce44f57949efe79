/*
 * Connects on Start under the serialized nickname, joins or creates a room once the master
 * connection is reported, then spawns the local user row, marks it local and broadcasts its
 * nickname to all, buffered. Other components read the settings through getters and change the
 * push key through setters; the raw push key starts as LeftMenu.
 */
using Photon.Pun;
using UnityEngine;
using UnityRawInput;

public class PhotonConnectManager : MonoBehaviourPunCallbacks
{
    [SerializeField]
    private string nickName;
    [SerializeField]
    private string avatarName;
    [SerializeField]
    private bool pushToTalk = true;
    [SerializeField]
    private RawInputController rawInputController;
    private int pushKey = (int)KeyCode.LeftAlt;
    private RawKey rawPushKey = RawKey.LeftMenu;
    private bool talkStatus = false;

    void Start()
    {
        PhotonNetwork.LocalPlayer.NickName = nickName;
        PhotonNetwork.ConnectUsingSettings();
    }

    public override void OnConnectedToMaster()
    {
        PhotonNetwork.JoinRandomOrCreateRoom();
    }

    public override void OnJoinedRoom()
    {
        UserScript user = PhotonNetwork.Instantiate("User", Vector3.zero, Quaternion.identity).GetComponent<UserScript>();
        user.IsLocalPlayer();
        user.photonView.RPC("SetNickName", RpcTarget.AllBuffered, nickName);
        // Set only after the local row exists, so before a room is joined it reads false.
        talkStatus = true;
    }

    public RawKey GetRawInput()
    {
        return rawInputController.GetLastKey();
    }

    public void SetPushKey(int key)
    {
        pushKey = key;
    }

    public void SetPushRawKey(RawKey key)
    {
        rawPushKey = key;
    }

    public RawKey GetRawKey()
    {
        return rawPushKey;
    }

    public string GetAvatarName()
    {
        return avatarName;
    }

    public bool GetTalkStatus()
    {
        return talkStatus;
    }

    public bool isPushToTalk()
    {
        return pushToTalk;
    }
}
