/*
 * Hooks global keyboard input through UnityRawInput and keeps the most recently pressed key, which
 * GetLastKey returns. The hook keeps running while the app is in the background and lets key
 * messages pass through.
 */
using UnityEngine;
using UnityRawInput;

public class RawInputController : MonoBehaviour
{
    private RawKey _lastKey;

    private void Start()
    {
        RawInput.Start();
        RawInput.WorkInBackground = true;
        RawInput.InterceptMessages = false;

        RawInput.OnKeyUp += HandleKeyUp;
        RawInput.OnKeyDown += HandleKeyDown;
    }

    private void HandleKeyUp(RawKey key)
    {
    }

    private void HandleKeyDown(RawKey key)
    {
        _lastKey = key;
    }

    private void OnDisable()
    {
        RawInput.OnKeyUp -= HandleKeyUp;
        RawInput.OnKeyDown -= HandleKeyDown;
        RawInput.Stop();
    }

    /// <summary>
    /// Quitting runs the same unsubscribe-and-stop path as disabling.
    /// </summary>
    private void OnApplicationQuit() => OnDisable();

    public RawKey GetLastKey() {
        return _lastKey;
    }
}
