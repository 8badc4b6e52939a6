// Stand-in for the replay-recording SDK the scripts call as Everyplay. Written from what the
// scripts call; it is not the SDK's code. It records no pictures: it keeps whether it is recording,
// the game time recorded and the metadata set meanwhile, and a replay prints them.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class Everyplay
{
    static bool recording;
    static float startTime;
    static Dictionary<string, object> metadata = new Dictionary<string, object>();
    static string lastRecording;

    public static void StartRecording()
    {
        recording = true;
        startTime = Time.time;
        metadata = new Dictionary<string, object>();
    }

    public static void StopRecording()
    {
        if (!recording) return;
        recording = false;
        string data = string.Join(", ", metadata.Select(p => p.Key + "=" + p.Value));
        lastRecording = $"{Time.time - startTime:0.0} s" + (data == "" ? "" : ", " + data);
    }

    public static bool IsRecording() => recording;

    public static void SetMetadata(string key, object value)
    {
        if (recording) metadata[key] = value;
    }

    public static void PlayLastRecording()
    {
        if (lastRecording != null) Console.WriteLine("replay: " + lastRecording);
    }
}
