// Stand-in for the game's own types: only the members that the plug-in, the start and the tests call.
using System.Collections.Generic;
using UnityEngine;

public class ZNetScene : MonoBehaviour
{
    public static ZNetScene instance;
    public List<GameObject> m_prefabs = new List<GameObject>();
    private readonly Dictionary<string, GameObject> m_namedPrefabs = new Dictionary<string, GameObject>();

    private void Awake()
    {
        instance = this;
        foreach (var prefab in m_prefabs)
            m_namedPrefabs[prefab.name] = prefab;
    }

    public GameObject GetPrefab(string name) => m_namedPrefabs.TryGetValue(name, out var prefab) ? prefab : null;
}

public class ZNetView : MonoBehaviour
{
    /// <summary>
    /// Valid as soon as any scene has woken, unlike the game's ZNetView, which checks its own
    /// network object.
    /// </summary>
    public bool IsValid() => ZNetScene.instance != null;
}

public class ItemDrop : MonoBehaviour
{
    public ItemData m_itemData = new ItemData();

    public class ItemData
    {
        public SharedData m_shared = new SharedData();
        public GameObject m_dropPrefab;

        public class SharedData
        {
            public PieceTable m_buildPieces;
        }
    }
}

public class PieceTable : MonoBehaviour
{
    public List<GameObject> m_pieces = new List<GameObject>();
}

public class Piece : MonoBehaviour
{
    public CraftingStation m_craftingStation;
    public Requirement[] m_resources = new Requirement[0];

    public class Requirement
    {
        public ItemDrop m_resItem;
        public int m_amount;
        public bool m_recover;
    }
}

public class CraftingStation : MonoBehaviour { }

public class Container : MonoBehaviour
{
    public Inventory m_inventory = new Inventory();
}

public class Inventory
{
    private readonly List<ItemDrop.ItemData> m_inventory = new List<ItemDrop.ItemData>();

    public List<ItemDrop.ItemData> GetAllItems() => m_inventory;
    /// <summary>
    /// Appends without any space or stacking check, unlike the game's inventory.
    /// </summary>
    public void AddItem(ItemDrop.ItemData item) => m_inventory.Add(item);
}
