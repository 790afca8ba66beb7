/*
 * Loads a shelf prefab from an asset bundle embedded in the plugin assembly, registers it as a
 * buildable piece, and shows potion models on each placed shelf to match its contents. Awake loads
 * the bundle before applying the Harmony patches, so the static shelf field is already set when
 * the ZNetScene.Awake prefix reads it. The prefix sets the shelf's crafting station and costs,
 * then adds it to the scene prefab list and to the hammer's piece table. The prefab carries
 * TopPotion, which on every fixed update hides the potions it showed and reshows one child model
 * per inventory item.
 */
using BepInEx;
using System.Reflection;
using UnityEngine;
using HarmonyLib;
using System.Linq;
using System.Collections.Generic;
using System;

namespace AlteDor
{
    [BepInPlugin(PluginGUID, PluginName, PluginVersion)]
    public class Launch : BaseUnityPlugin
    {
        public const string PluginGUID = "brivovel.beldevio.AlteDor";
        public const string PluginName = "AlteDor";
        public const string PluginVersion = "1.0.3";
		private readonly Harmony harmony = new Harmony(PluginGUID);
        private static AssetBundle assetBundle;
        public static GameObject shelf;

        private void Awake()
        {
            init();
        }

        private void init()
        {
            LoadAllAssetBundles();    
            // Patching comes after loading because the prefix dereferences shelf.
            harmony.PatchAll();       
        }

		private void OnDestroy()
		{
			// UnpatchSelf removes only the patches registered under this plugin's Harmony id.
			harmony.UnpatchSelf();
		}

        [HarmonyPatch(typeof(ZNetScene), "Awake")]
        public static class ZNetScene_Awake_Patch
        {
            /// <summary>
            /// Runs before the original ZNetScene.Awake, on the instance being initialised.
            /// </summary>
            public static void Prefix(ZNetScene __instance)
            {
                if(__instance == null){return;}
                // The hammer prefab is found by exact name, and its shared item data holds the
                // build piece table.
                GameObject hammer = __instance.m_prefabs.Find(x => x.name == "Hammer");
                ItemDrop hammerItemDrop = hammer.GetComponent<ItemDrop>();
                PieceTable table = hammerItemDrop.m_itemData.m_shared.m_buildPieces;
                var pieceShelf = shelf.GetComponent<Piece>(); 
                if( table == null)
                {
                    UnityEngine.Debug.Log("Cant load piece table");
                }
                // The shelf's crafting station is the CraftingStation component on the table's
                // piece_workbench entry.
                pieceShelf.m_craftingStation=table.m_pieces.Find(x => x.name == "piece_workbench").GetComponent<CraftingStation>();
                
                // Cost is 5 RoundLog plus 2 Copper, each item resolved by prefab name from the
                // scene's prefab list.
                List<Piece.Requirement> reqs = new List<Piece.Requirement>();
                Piece.Requirement log = new Piece.Requirement();
                log.m_amount = 5;
                log.m_recover = true;
                log.m_resItem = __instance.m_prefabs.Find(x => x.name == "RoundLog").GetComponent<ItemDrop>();

                Piece.Requirement copper = new Piece.Requirement();
                copper.m_amount = 2;
                copper.m_recover = true;
                copper.m_resItem = __instance.m_prefabs.Find(x => x.name == "Copper").GetComponent<ItemDrop>();
                
                reqs.Add(log);
                reqs.Add(copper);
                pieceShelf.m_resources=reqs.ToArray();
                

                // The table entry is added only when no piece with the shelf's name is present, so
                // a later scene Awake keeps a single table entry.
                GameObject prevshelf = table.m_pieces.Find( x=> x.name ==shelf.name);

               


                __instance.m_prefabs.Add(shelf);
                if(prevshelf==null)
                {
                    table.m_pieces.Add(shelf);
                }
                
            }
        }
        public static void LoadAllAssetBundles()
		{
            // The embedded resource is matched by name suffix; Single throws if no resource name,
            // or more than one, ends with it.
            assetBundle = GetAssetBundleFromResources("potionplusshelf");
            LoadPrefabs(assetBundle);
		}

        private static void LoadPrefabs(AssetBundle assetBundle)
        {
            shelf = assetBundle.LoadAsset<GameObject>("Assets/CustomItems/FoodBarrell/potionShelfPotionPlus.prefab");
            // The component is added to the loaded prefab, so every shelf built from it carries
            // TopPotion.
            shelf.AddComponent<TopPotion>();
        }

        public static AssetBundle GetAssetBundleFromResources(string filename)
        {
            var execAssembly = Assembly.GetExecutingAssembly();
            var resourceName = execAssembly.GetManifestResourceNames().Single(str => str.EndsWith(filename));

            // The resource stream is disposed once LoadFromStream has returned.
            using (var stream = execAssembly.GetManifestResourceStream(resourceName))
            {
                return AssetBundle.LoadFromStream(stream);
            }
        }
        
    }

    [System.Serializable]
    public class TopPotion : MonoBehaviour
    {
        public Container container;
        public Piece piece;
        public ZNetView znet;
        public Inventory inventory;
        public int prevAmount=0;
        public List<GameObject> shelfSlots = new List<GameObject>();
        /// <summary>
        /// Entry i holds the child model currently shown in slot i, or null when that slot shows
        /// nothing.
        /// </summary>
        public GameObject[] activePotions = new GameObject[9];

        private void Start()
        {
            
            
            piece = GetComponent<Piece>();
            znet = GetComponent<ZNetView>();	
            container = GetComponent<Container>();
            // With no Container the slot list stays empty, and FixedUpdate does nothing because it
            // checks container first.
            if(container ==null)
            {
                UnityEngine.Debug.Log("container  NOT found"); 
                return;
            }
            //yea its ugly, but since its fastest and simplest way to make this work fast its only work around
            shelfSlots.Add( transform.Find("potionslot-1").gameObject );
            shelfSlots.Add( transform.Find("potionslot-2").gameObject );
            shelfSlots.Add( transform.Find("potionslot-3").gameObject );
            shelfSlots.Add( transform.Find("potionslot-4").gameObject );
            shelfSlots.Add( transform.Find("potionslot-5").gameObject );
            shelfSlots.Add( transform.Find("potionslot-6").gameObject );
            shelfSlots.Add( transform.Find("potionslot-7").gameObject );
            shelfSlots.Add( transform.Find("potionslot-8").gameObject );
            shelfSlots.Add( transform.Find("potionslot-9").gameObject );
        }
        
        

        private void FixedUpdate()
        {

            // The display is refreshed only while the network view is valid.
            if(container!=null && znet.IsValid())
            {
                inventory = container.m_inventory;
                if(inventory!=null)
                {
                    List< ItemDrop.ItemData> items = inventory.GetAllItems();
                        
                    int currAmount = items.Count;
                    
                    // Every shown model is hidden and cleared each tick, so the loop below
                    // rebuilds the whole display from the current items.
                    for( int i=0;i<activePotions.Length;i++)
                    {
                        if(activePotions[i]!=null)
                        {
                            activePotions[i].SetActive(false);
                            activePotions[i]=null;
                        }
                        
                    }

                    if(currAmount>0)
                    {
                        // Items fill slots in reverse: with 3 items, the first goes to index
                        // 3-1=2, the second to 1 and the third to 0.
                        int correctIndex= 1 ;
                        foreach (var item in items)
                        {
                            int inversedIndex = currAmount-correctIndex;
                            // The model shown is chosen by the name of the item's drop prefab.
                            checkSlot(shelfSlots[inversedIndex], item.m_dropPrefab.name , inversedIndex);
                            correctIndex=correctIndex+1;
                        }
                    }
                    
                        
                    
            
                }
                        
            }
            
            

        }

        private void checkSlot(GameObject slot, string name, int index)
        {
            if(activePotions[index]!=null && activePotions[index].name == name)
            {
                return;
            }
            // A slot must have a child named exactly like the prefab; otherwise that slot stays
            // empty.
            Transform item = slot.transform.Find(name);
            if(item==null)
            {
                
                if(activePotions[index]!=null)   {  
                    activePotions[index].SetActive(false);
                    activePotions[index]=null;
                }
                return;
                
            }
            if(activePotions[index]!=null) {    
                activePotions[index].SetActive(false);
            }
             
            // The shown model is recorded so the next tick can hide it.
            activePotions[index] = item.gameObject;
            activePotions[index].SetActive(true);
            
            
            
        }
    }
}
