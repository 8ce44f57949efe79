// Plays Unity's part: builds the scene, then runs a frame a typed line and prints the screen.
using System;
using System.Linq;
using System.Reflection;
using Photon.Pun;
using Photon.Voice.PUN;
using Photon.Voice.Unity;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityRawInput;

GameObject[] avatars = new[] { "cat", "dog", "fox" }.Select(name => new GameObject(name)).ToArray();
foreach (GameObject avatar in avatars)
{
    avatar.AddComponent<Image>().sprite = new Sprite { name = avatar.name };
}
PhotonConnectManager manager = new GameObject("APPManager").AddComponent<PhotonConnectManager>();
// The first two arguments are required; pushToTalk stays true unless a third argument is exactly
// "open", so "Alice cat open" turns it off.
Serialize(manager, "nickName", args[0]);
Serialize(manager, "avatarName", args[1]);
Serialize(manager, "pushToTalk", args.Length < 3 || args[2] != "open");
// These private fields are set before any frame, so every Start already sees them.
Serialize(manager, "rawInputController", manager.gameObject.AddComponent<RawInputController>());
Recorder recorder = new GameObject("VoiceManager").AddComponent<Recorder>();
// Frame reads its output from these: content's children are the user rows and topPanel's
// activeSelf is the speaking flag.
Transform content = new GameObject("ConnectedUsersScrollViewContent").transform;
GameObject topPanel = new GameObject("im_speaking_from_top_panel");
TextMeshProUGUI keyText = new GameObject("PushKeyPanel").AddComponent<TextMeshProUGUI>();
PushKeyController pushKeyController = keyText.gameObject.AddComponent<PushKeyController>();
Serialize(pushKeyController, "displayKeyText", keyText);
Serialize(pushKeyController, "mainManager", manager);
// Every Instantiate builds a fresh row whatever the prefab name, with its voice view bound to the
// one shared recorder; the row is not parented here, so it shows only if something puts it under
// content.
PhotonNetwork.PrefabPool = prefabName =>
{
    GameObject row = new GameObject(prefabName);
    row.AddComponent<PhotonView>();
    row.AddComponent<PhotonVoiceView>().RecorderInUse = recorder;
    UserScript user = row.AddComponent<UserScript>();
    Serialize(user, "nickNameText", row.AddComponent<TextMeshProUGUI>());
    Serialize(user, "myImage", row.AddComponent<Image>());
    Serialize(user, "avatars", avatars);
    Serialize(user, "sings", new GameObject("Sign"));
    Serialize(user, "mainSpeaker", row.AddComponent<Speaker>());
    return row;
};

// RunFrame snapshots the components first, so the row spawned during the manager's Start is only
// started by the second frame.
Frame();
Frame();
string line;
while ((line = Console.ReadLine()) != null)
{
    string[] words = line.Split(' ');
    // Enum.Parse throws on an unknown key name, and a missing second word throws too.
    if (words[0] == "down" || words[0] == "up") RawInput.SendKey(Enum.Parse<RawKey>(words[1]), words[0] == "down");
    // Every click line first presses LeftButton, never releasing it, before the action it names.
    if (words[0] == "click") RawInput.SendKey(RawKey.LeftButton, true);
    if (line == "click listen") pushKeyController.SetListen(true);
    if (line == "click set") pushKeyController.SetPushRawInputKey();
    // First throws if no child of content is tagged LocalUser.
    if (line == "click close") content.Cast<Transform>().First(t => t.gameObject.tag == "LocalUser").GetComponent<UserScript>().CloseApp();
    if (words[0] == "join")
    {
        // The frame between the two RPCs starts the new row before its image arrives; "join Bob
        // dog" sends "dog", the fixed separator, then "Bob".
        PhotonView view = PhotonNetwork.Instantiate("User", Vector3.zero, Quaternion.identity).GetComponent<PhotonView>();
        view.RPC("SetNickName", RpcTarget.AllBuffered, words[1]);
        Frame();
        view.RPC("SetImageForPlayer", RpcTarget.AllViaServer, words[2] + "burdansonrasinickname" + words[1]);
    }
    Frame();
}

void Frame()
{
    Application.RunFrame();
    string users = string.Join(" ", content.Cast<Transform>().Select(t => t.GetComponent<TextMeshProUGUI>().text + "=" + t.GetComponent<Image>().sprite?.name));
    Console.WriteLine($"key: {keyText.text} | push key: {manager.GetRawKey()} | transmit: {recorder.TransmitEnabled} | speaking: {topPanel.activeSelf} | users: {users}");
}

// As Unity's serializer does.
static void Serialize(object target, string field, object value)
{
    // Only instance fields declared on the runtime type itself are found; a wrong name gives null
    // and SetValue then throws.
    target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
}
