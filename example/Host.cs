// The host's part around the plug-in, shared by the start and the tests: what the loader,
// the game and the engine do, and no more.
using System.Linq;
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

    /// <summary>The game's prefabs that the plug-in looks up: the hammer with its piece table, and the shelf's materials.</summary>
    public static GameObject[] GamePrefabs()
    {
        var workbench = new GameObject("piece_workbench");
        workbench.AddComponent<CraftingStation>();
        var table = new GameObject("_HammerPieceTable").AddComponent<PieceTable>();
        table.m_pieces.Add(workbench);
        var hammer = Item("Hammer");
        hammer.GetComponent<ItemDrop>().m_itemData.m_shared.m_buildPieces = table;
        return new[] { hammer, Item("RoundLog"), Item("Copper") };
    }

    /// <summary>The game's part when a scene starts: a new ZNetScene with these prefabs, woken by the engine.</summary>
    public static ZNetScene StartScene(GameObject[] prefabs)
    {
        var scene = new GameObject("_NetScene").AddComponent<ZNetScene>();
        scene.m_prefabs.AddRange(prefabs);
        scene.gameObject.SendMessage("Awake");
        return scene;
    }

    /// <summary>A potion as the game stores it in a container.</summary>
    public static ItemDrop.ItemData Potion(string name) => new ItemDrop.ItemData { m_dropPrefab = new GameObject(name) };

    /// <summary>What the engine shows of the shelf: each slot with the models active under it.</summary>
    public static string[] Slots() => Launch.shelf.transform.Cast<Transform>().Select(slot => slot.gameObject.name + ":" +
        string.Concat(slot.Cast<Transform>().Where(model => model.gameObject.activeSelf).Select(model => " " + model.gameObject.name))).ToArray();

    private static GameObject Item(string name)
    {
        var item = new GameObject(name);
        item.AddComponent<ItemDrop>();
        return item;
    }
}
