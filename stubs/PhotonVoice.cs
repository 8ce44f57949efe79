// Stand-in for Photon Voice.
namespace Photon.Voice.Unity
{
    public class Recorder : UnityEngine.MonoBehaviour { public bool TransmitEnabled; }
    // No other client sends voice here.
    public class Speaker : UnityEngine.MonoBehaviour { public bool IsPlaying; }
}

namespace Photon.Voice.PUN
{
    public class PhotonVoiceView : UnityEngine.MonoBehaviour
    {
        public Photon.Voice.Unity.Recorder RecorderInUse;
        public bool IsSpeaking => RecorderInUse != null && RecorderInUse.TransmitEnabled;
    }
}
