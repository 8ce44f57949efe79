/*
 * Starts the built example in a child dotnet process per test, writes the typed lines and closes
 * its input so the loop ends, then asserts on the printed screen lines by index.
 */
using System;
using System.Diagnostics;
using System.Linq;
using Xunit;

// Screen lines: two starting frames, then one a typed line (two for "join").
public class VoiceRoomTests
{
    private static string[] Run(string arguments, params string[] lines)
    {
        // The working directory is the test's base directory, so example.dll has to sit beside the
        // test assembly.
        ProcessStartInfo start = new ProcessStartInfo("dotnet", "example.dll " + arguments) { RedirectStandardInput = true, RedirectStandardOutput = true, WorkingDirectory = AppContext.BaseDirectory };
        using Process process = Process.Start(start);
        process.StandardInput.Write(string.Concat(lines.Select(l => l + "\n")));
        process.StandardInput.Close();
        // Keeping only lines that start with "key:" stops any other output from shifting the
        // indices.
        string[] screen = process.StandardOutput.ReadToEnd().Split('\n').Where(l => l.StartsWith("key:")).ToArray();
        process.WaitForExit();
        Assert.Equal(0, process.ExitCode);
        return screen;
    }

    [Fact]
    public void JoinShowsTheLocalUserAndBindsTheSpeakingIndicator()
    {
        Assert.Equal("key:  | push key: LeftMenu | transmit: False | speaking: False | users: Alice=cat", Run("Alice cat")[1]);
    }

    [Fact]
    public void OtherUsersShowTheirAvatarAndASharedNicknameChangesBothRows()
    {
        // Frames 2 and 3 belong to Bob's join and 4 and 5 to the second join, so 5 follows the fox
        // image.
        string[] screen = Run("Alice cat", "join Bob dog", "join Alice fox");
        Assert.EndsWith("users: Alice=cat Bob=dog", screen[3]);
        Assert.EndsWith("users: Alice=fox Bob=dog Alice=fox", screen[5]);
    }

    [Fact]
    public void PushToTalkTransmitsWhileTheKeyIsDown()
    {
        string[] screen = Run("Alice cat", "down LeftMenu", "", "up LeftMenu");
        Assert.Contains("transmit: True", screen[2]);
        Assert.Contains("speaking: True", screen[3]);
        Assert.Contains("transmit: False", screen[4]);
        Assert.Contains("transmit: True", Run("Alice cat open")[1]);
    }

    // The hook keeps the last key down, not up.
    [Fact]
    public void RebindRefusesTheClickKeepsTheFirstKeyAndThatKeyTransmits()
    {
        // Indices: 2 listen, 3 up Space, 4 down Space, 5 down LeftMenu, 6 set, 7 up Space, 8 down
        // Space.
        string[] screen = Run("Alice cat", "click listen", "up Space", "down Space", "down LeftMenu", "click set", "up Space", "down Space");
        Assert.StartsWith("key: Cant LeftButton |", screen[3]);
        Assert.StartsWith("key: Space | push key: LeftMenu |", screen[5]);
        Assert.StartsWith("key: Space | push key: Space | transmit: False", screen[7]);
        Assert.Contains("transmit: True", screen[8]);
    }

    [Fact]
    public void CloseQuits()
    {
        // Quit ends the process inside the close line, so only the two starting frames print and
        // join never runs.
        Assert.Equal(2, Run("Alice cat", "click close", "join Bob dog").Length);
    }
}
