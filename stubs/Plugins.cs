// Stand-ins for the device plug-ins (NativeShare, Vibration) and for CnControls' input manager.
// Not the real plug-ins: sharing and vibrating print what would happen, and with no on-screen
// stick registered CnInputManager reads the engine's axes.
using System;
using UnityEngine;

public class NativeShare
{
    string title, text, file;

    public NativeShare SetTitle(string title) { this.title = title; return this; }
    public NativeShare SetText(string text) { this.text = text; return this; }
    public NativeShare AddFile(string filePath) { file = filePath; return this; }
    public void Share() => Console.WriteLine("Share title=" + title + " text=" + text + " file=" + file);
}

public static class Vibration
{
    public static void Vibrate(long milliseconds) => Console.WriteLine("Vibrate " + milliseconds);
}

namespace CnControls
{
    public static class CnInputManager
    {
        public static float GetAxis(string axisName) => Input.GetAxis(axisName);
    }
}
