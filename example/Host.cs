// The host's part: the game's Greyling, BepInEx loading the plugin, and two game starts.
using BepInEx;
using Jotunn.Managers;
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Example
{
    public static class Host
    {
        // As BepInEx does: the plugin class is internal, so it is found by its attribute.
        public static void LoadPlugin()
        {
            Type plugin = Assembly.Load("Runecrafting").GetTypes().Single(type => type.IsSubclassOf(typeof(BaseUnityPlugin)) && type.IsDefined(typeof(BepInPlugin)));
            new GameObject("BepInEx_Manager").AddComponent(plugin);
        }

        public static CharacterDrop Play()
        {
            var greyling = new GameObject("Greyling");
            greyling.AddComponent(typeof(CharacterDrop));
            LoadPlugin();
            PrefabManager.Instance.RegisterPrefabs(greyling);
            PrefabManager.Instance.RegisterPrefabs(greyling);
            return greyling.GetComponent<CharacterDrop>();
        }

        private static void Main()
        {
            CharacterDrop greylingDrop = Play();
            foreach (var item in ItemManager.Instance.Items)
            {
                Console.WriteLine($"Registered item: {item.ItemPrefab.name}");
            }
            foreach (var drop in greylingDrop.m_drops)
            {
                Console.WriteLine($"Greyling drop: {drop.m_prefab?.name} x{drop.m_amountMin}-{drop.m_amountMax} at chance {drop.m_chance}");
            }
        }
    }
}
