// Stand-in for the Jotunn modding library: embedded asset bundles, custom items and game prefabs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Jotunn
{
    public class Main
    {
        public const string ModGuid = "com.jotunn.jotunn";
    }
}

namespace Jotunn.Configs
{
    // Empty types: the plugin imports this namespace and the next.
    public class ItemConfig
    {
    }
}

namespace Jotunn.Extensions
{
    public static class GameObjectExtensions
    {
    }
}

namespace Jotunn.Utils
{
    public enum CompatibilityLevel
    {
        EveryoneMustHaveMod
    }

    public enum VersionStrictness
    {
        Minor
    }

    public class NetworkCompatibility : Attribute
    {
        public NetworkCompatibility(CompatibilityLevel level, VersionStrictness versionStrictness)
        {
        }
    }

    public static class AssetUtils
    {
        // The bundle is the embedded resource whose name ends with its own: a prefab name a line.
        public static AssetBundle LoadAssetBundleFromResources(string bundleName, Assembly resourceAssembly)
        {
            string resource = resourceAssembly.GetManifestResourceNames().First(name => name.EndsWith(bundleName));
            using var reader = new StreamReader(resourceAssembly.GetManifestResourceStream(resource));
            return new AssetBundle(reader.ReadToEnd().Split('\n', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries));
        }
    }
}

namespace Jotunn.Entities
{
    public class CustomItem
    {
        public GameObject ItemPrefab { get; }

        public CustomItem(GameObject itemPrefab, bool fixReference)
        {
            ItemPrefab = itemPrefab ?? throw new ArgumentNullException(nameof(itemPrefab));
        }
    }
}

namespace Jotunn.Managers
{
    public class ItemManager
    {
        public static ItemManager Instance { get; } = new ItemManager();

        public readonly List<Entities.CustomItem> Items = new();

        public void AddItem(Entities.CustomItem customItem)
        {
            Items.Add(customItem);
        }
    }

    public class PrefabManager
    {
        public static PrefabManager Instance { get; } = new PrefabManager();

        public static event Action OnPrefabsRegistered;

        private readonly Dictionary<string, GameObject> prefabs = new();

        // A game start: the game's prefabs and the added items become game prefabs.
        public void RegisterPrefabs(params GameObject[] gamePrefabs)
        {
            prefabs.Clear();
            foreach (var prefab in gamePrefabs.Concat(ItemManager.Instance.Items.Select(item => item.ItemPrefab)))
            {
                prefabs[prefab.name] = prefab;
            }
            OnPrefabsRegistered?.Invoke();
        }

        public GameObject GetPrefab(string name)
        {
            return prefabs.GetValueOrDefault(name);
        }
    }
}
