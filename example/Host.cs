// The host's part around the plug-in, shared by the start and the tests: what the loader,
// the game and the engine do, and no more.
using AlteDor;
using UnityEngine;

public static class Host
{
    /// <summary>The loader's part: adds the plug-in to a new game object and wakes it.</summary>
    public static GameObject LoadPlugin()
    {
        var loader = new GameObject("BepInEx_Manager");
        loader.AddComponent<Launch>();
        loader.SendMessage("Awake");
        return loader;
    }
}
