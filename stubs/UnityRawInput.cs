// Stand-in for UnityRawInput, a Windows keyboard hook: the host reports each key with SendKey.
using System;
using System.Collections.Generic;

namespace UnityRawInput;

// Windows virtual-key codes.
public enum RawKey { LeftButton = 0x01, Space = 0x20, LeftMenu = 0xA4 }

public static class RawInput
{
    private static readonly HashSet<RawKey> held = new HashSet<RawKey>();
    private static bool started;
    public static bool WorkInBackground, InterceptMessages;
    public static event Action<RawKey> OnKeyDown, OnKeyUp;
    public static void Start() => started = true;
    public static bool IsKeyDown(RawKey key) => held.Contains(key);

    public static void Stop()
    {
        started = false;
        held.Clear();
    }

    public static void SendKey(RawKey key, bool down)
    {
        if (!started) { return; }
        if (down) held.Add(key); else held.Remove(key);
        (down ? OnKeyDown : OnKeyUp)?.Invoke(key);
    }
}
