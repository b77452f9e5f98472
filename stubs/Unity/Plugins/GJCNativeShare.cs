// Stand-in for the GJCNativeShare plug-in (the phone's native share sheet and store rating page): logs what would be
// shared or opened. Not the real plug-in.
using System;
using UnityEngine;

public class GJCNativeShare : MonoBehaviour
{
    static GJCNativeShare instance;

    public static GJCNativeShare Instance
    {
        get
        {
            if (instance == null) instance = new GameObject("GJCNativeShare").AddComponent<GJCNativeShare>();
            return instance;
        }
    }

    public void NativeShare(string path) { Console.WriteLine("[GJCNativeShare] share " + path); }
    public void Commentaries() { Console.WriteLine("[GJCNativeShare] rating page"); }
}
