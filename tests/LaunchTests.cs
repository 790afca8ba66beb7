/*
 * Checks the plug-in through the host's steps. Loading names the shelf, gives it a TopPotion and
 * patches ZNetScene.Awake under the plug-in's id, and a scene start adds the shelf to the hammer's
 * table with its station and costs. Unloading stops this, and the shelf maps its potions to slots.
 */
using System;
using System.Linq;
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

    [Fact]
    public void SceneStartMakesTheShelfAHammerPieceOnce()
    {
        var prefabs = Host.GamePrefabs();
        // Starting twice with the same prefabs makes the check below prove that a second Awake
        // adds no duplicate shelf to the table.
        Host.StartScene(prefabs);
        var scene = Host.StartScene(prefabs);
        var table = prefabs[0].GetComponent<ItemDrop>().m_itemData.m_shared.m_buildPieces;
        Assert.Equal(new[] { "piece_workbench", Launch.shelf.name }, table.m_pieces.Select(piece => piece.name));
        var shelf = scene.GetPrefab(Launch.shelf.name).GetComponent<Piece>();
        Assert.Same(table.m_pieces[0].GetComponent<CraftingStation>(), shelf.m_craftingStation);
        Assert.Equal(new[] { "5 RoundLog True", "2 Copper True" },
            shelf.m_resources.Select(requirement => $"{requirement.m_amount} {requirement.m_resItem.gameObject.name} {requirement.m_recover}"));
    }

    [Fact]
    public void AfterUnloadANewSceneGetsNoShelf()
    {
        // Dispose sends OnDestroy again afterwards, so this test also runs the unload twice.
        loader.SendMessage("OnDestroy");
        Assert.Null(Host.StartScene(Host.GamePrefabs()).GetPrefab(Launch.shelf.name));
    }

    [Fact]
    public void ShelfShowsItsPotionsOnItsSlotsInReverse()
    {
        Host.StartScene(Host.GamePrefabs());
        var inventory = Launch.shelf.GetComponent<Container>().m_inventory;
        foreach (var potion in new[] { "MeadHealthMinor", "MeadTasty", "MeadStaminaMinor" })
            inventory.AddItem(Host.Potion(potion));
        Launch.shelf.SendMessage("Start");
        Launch.shelf.SendMessage("FixedUpdate");
        // Potions go in as HealthMinor, Tasty, StaminaMinor: the last added sits on slot 1 and the
        // first on slot 3, while MeadTasty shows on no slot.
        Assert.Equal("potionslot-1: MeadStaminaMinor|potionslot-2:|potionslot-3: MeadHealthMinor|potionslot-4:|potionslot-5:|potionslot-6:|potionslot-7:|potionslot-8:|potionslot-9:",
            string.Join("|", Host.Slots()));

        // Removing MeadStaminaMinor and ticking again moves MeadHealthMinor from slot 3 to slot 2
        // and clears slot 1.
        inventory.GetAllItems().RemoveAt(2);
        Launch.shelf.SendMessage("FixedUpdate");
        Assert.Equal("potionslot-1:|potionslot-2: MeadHealthMinor|potionslot-3:|potionslot-4:|potionslot-5:|potionslot-6:|potionslot-7:|potionslot-8:|potionslot-9:",
            string.Join("|", Host.Slots()));
    }
}
