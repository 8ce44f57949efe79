/*
 * Captures a key chosen by the user for push-to-talk and passes it to the connection manager.
 * While SetListen has listening switched on, each OnGUI call polls the manager for a raw key and
 * shows it. SetPushRawInputKey then forwards the last captured key.
 */
using UnityEngine;
using TMPro;
using UnityRawInput;
public class PushKeyController : MonoBehaviour
{
    [SerializeField]
    private TextMeshProUGUI displayKeyText;
    [SerializeField]
    private PhotonConnectManager mainManager;
    private int keyCode;
    private RawKey _rawKey;
    private bool isListening = false;

    private void Start()
    {
        keyCode = (int)KeyCode.LeftAlt;
    }


    private void OnGUI()
    {
        if (isListening)
        {
            _rawKey = mainManager.GetRawInput();
            // The left mouse button is refused and listening continues until some other key
            // arrives.
            if (_rawKey == RawKey.LeftButton)
            {
                displayKeyText.text = "Cant " + RawKey.LeftButton.ToString();
            }
            else
            {
                Debug.Log("Detected key code: " + _rawKey);
                displayKeyText.text = _rawKey.ToString();
                isListening = false;
            }
        }
    }


    public void SetListen(bool st)
    {
        isListening = st;
    }

    public void SetPushKey()
    {
        mainManager.SetPushKey(keyCode);
    }

    public void SetPushRawInputKey()
    {
        mainManager.SetPushRawKey(_rawKey);
    }

}
