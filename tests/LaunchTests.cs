using System;
using AlteDor;
using HarmonyLib;
using UnityEngine;
using Xunit;

// Harmony and Launch.shelf are global: every test loads the plug-in anew and unloads it at the end.
public class LaunchTests : IDisposable
{
    private readonly GameObject loader = Host.LoadPlugin();

    public void Dispose() => loader.SendMessage("OnDestroy");

    [Fact]
    public void LoadGivesTheShelfItsDisplayAndPatchesSceneAwake()
    {
        Assert.Equal("potionShelfPotionPlus", Launch.shelf.name);
        Assert.NotNull(Launch.shelf.GetComponent<TopPotion>());
        Assert.Contains(Launch.PluginGUID, Harmony.GetPatchInfo(AccessTools.Method(typeof(ZNetScene), "Awake")).Owners);
    }
}
