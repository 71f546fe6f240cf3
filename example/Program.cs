// The host's part: Unity would load a scene and run frames; scenes are not written, so this builds one level in code.
using System;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        Host.Reset();
        Console.WriteLine("level scene: not built yet");
    }
}
