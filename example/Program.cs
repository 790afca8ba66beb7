/*
 * Runs the plug-in once as a console program: it loads the plug-in, starts a scene and prints what
 * the shelf piece got, then puts the potion names given as arguments into the shelf's container.
 * It then ticks the shelf, prints each slot, unloads and reports any patches left.
 */
using System;
using System.Linq;
using AlteDor;
using HarmonyLib;

var loader = Host.LoadPlugin();
Console.WriteLine($"loaded shelf: {Launch.shelf.name}");

var prefabs = Host.GamePrefabs();
var scene = Host.StartScene(prefabs);
var table = prefabs[0].GetComponent<ItemDrop>().m_itemData.m_shared.m_buildPieces;
Console.WriteLine($"hammer pieces: {string.Join(", ", table.m_pieces.Select(piece => piece.name))}");
// The shelf is in the scene only because the patched Awake registered it; with no patch GetPrefab
// gives null and this line throws.
var shelf = scene.GetPrefab(Launch.shelf.name).GetComponent<Piece>();
Console.WriteLine($"shelf station: {shelf.m_craftingStation.gameObject.name}");
foreach (var requirement in shelf.m_resources)
    Console.WriteLine($"shelf requires {requirement.m_amount} {requirement.m_resItem.gameObject.name}, given back: {requirement.m_recover}");

// The loaded prefab stands for a built shelf: the potions go into its container, then the engine ticks it.
foreach (var potion in args)
    Launch.shelf.GetComponent<Container>().m_inventory.AddItem(Host.Potion(potion));
Launch.shelf.SendMessage("Start");
Launch.shelf.SendMessage("FixedUpdate");
foreach (var slot in Host.Slots())
    Console.WriteLine(slot);

loader.SendMessage("OnDestroy");
Console.WriteLine($"patches under {Launch.PluginGUID} after unload: {(Harmony.HasAnyPatches(Launch.PluginGUID) ? "some" : "none")}");
