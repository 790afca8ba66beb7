using System;
using AlteDor;
using HarmonyLib;

var loader = Host.LoadPlugin();
Console.WriteLine($"loaded shelf: {Launch.shelf.name}");

loader.SendMessage("OnDestroy");
Console.WriteLine($"patches under {Launch.PluginGUID} after unload: {(Harmony.HasAnyPatches(Launch.PluginGUID) ? "some" : "none")}");
