/*
 * Drives one entry in the connected-users list. The entry moves itself under the list content and
 * announces its avatar and nickname to every client by RPC. For the local user's entry, it also
 * shows a speaking indicator and switches voice transmission each frame. Avatar and nickname
 * travel as one string joined by a fixed separator token, which SetImageForPlayer splits on each
 * client. The local behaviour in Start depends on IsLocalPlayer setting the tag before Start runs.
 */
using Photon.Pun;
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using Photon.Voice.PUN;
using Photon.Voice.Unity;

public class UserScript : MonoBehaviourPunCallbacks
{
    [SerializeField]
    private string nickName;
    [SerializeField]
    private TextMeshProUGUI nickNameText;
    [SerializeField]
    private Image myImage;
    [SerializeField]
    private GameObject[] avatars;
    [SerializeField]
    private GameObject sings;
    [SerializeField]
    private PhotonVoiceView voiceView;
    [SerializeField]
    private GameObject talkDedection;
	[SerializeField]
	private Speaker mainSpeaker;
    private GameObject newParent;

    private PhotonConnectManager appManager;

    private int pushToTalkKey = (int)KeyCode.LeftAlt;
    private UnityRawInput.RawKey rawPushToTalkKey = UnityRawInput.RawKey.LeftMenu;
    Recorder mainRecoder;
    private bool isTalking = false;
    void Start()
    {
        // Photon sends and serializes 30 times per second for this client.
        PhotonNetwork.SendRate = 30;
        PhotonNetwork.SerializationRate = 30;

        if (PhotonNetwork.IsMasterClient) Debug.Log("Im Master");
        newParent = GameObject.Find("ConnectedUsersScrollViewContent");
        transform.parent = newParent.transform;

        appManager = GameObject.Find("APPManager").GetComponent<PhotonConnectManager>();

        if (appManager == null) Debug.Log("Missin App Manager!");

        photonView.RPC("SetImageForPlayer", RpcTarget.AllViaServer, appManager.GetAvatarName() + "burdansonrasinickname" + PhotonNetwork.LocalPlayer.NickName);
        mainRecoder = GameObject.Find("VoiceManager").GetComponent<Recorder>();
        // Only the local entry hides sings and takes the top-panel speaking indicator and its own
        // voice view. Remote entries keep their serialized references.
        if (gameObject.tag == "LocalUser")
        {
            sings.SetActive(false);

            talkDedection = GameObject.Find("im_speaking_from_top_panel");
            voiceView = gameObject.GetComponent<PhotonVoiceView>();

        }
    }

    void Update()
    {
        if (gameObject.tag != "LocalUser") { return; }
        if (voiceView != null && talkDedection != null)
        {
            talkDedection.SetActive(voiceView.IsSpeaking);
        }
        if (voiceView != null && voiceView.IsSpeaking)
        {
            Debug.Log("sssss-*" + mainSpeaker.IsPlaying + "*-");
        }

        // When the talk status is off, TransmitEnabled keeps its previous value. Otherwise,
        // push-to-talk transmits only while the raw key read from the manager is held, and open
        // mode transmits continuously.
        if (appManager != null && appManager.GetTalkStatus())
        {
            rawPushToTalkKey = appManager.GetRawKey();
            if (appManager.isPushToTalk())
            {
                mainRecoder.TransmitEnabled = UnityRawInput.RawInput.IsKeyDown(rawPushToTalkKey);
            }
            else
            {
                mainRecoder.TransmitEnabled = true;
            }
        }
        
        
    }


    public void CloseApp()
    {
        PhotonNetwork.LeaveRoom(true);
        Application.Quit();
    }

    public void IsLocalPlayer()
    {
        gameObject.tag = "LocalUser";
    }

    [PunRPC]
    public void SetNickName(string _name)
    {
        nickName = _name;
        nickNameText.text = nickName;
    }

    public void IsSpeaking()
    {

    }

    public string GetNickName()
    {
        return nickName;
    }

    public void SetAvatar(string _avatar) {

        

        // Takes the sprite from the first avatar object whose name matches; with no match the
        // image stays unchanged.
        for(int i =0; i < avatars.Length; i++)
        {
            if (avatars[i].name == _avatar)
            {
                Debug.Log("Image finded");
                myImage.GetComponent<Image>().sprite = avatars[i].GetComponent<Image>().sprite;
                break;
            }
        }
    }


    // Other Functions
    [PunRPC]
    private void SetImageForPlayer(string avatarAndNickName)
    {
        if (transform.parent == null) {
            return;
        }
        // For "avatarA" + token + "Player1", index 1 gives "Player1" and index 0 gives "avatarA".
        string _nickName = avatarAndNickName.Split("burdansonrasinickname")[1];
        string _imageName = avatarAndNickName.Split("burdansonrasinickname")[0];
        




        // Every sibling whose nickname matches gets the avatar, so each client updates the
        // sender's row in its own list.
        foreach (Transform obj in transform.parent)
        {
            if (obj.GetComponent<UserScript>().GetNickName() == _nickName)
            {
                obj.GetComponent<UserScript>().SetAvatar(_imageName);
            }
        }
    }




}
