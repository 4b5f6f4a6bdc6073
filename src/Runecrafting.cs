/*
 * Registers seven item prefabs from an embedded asset bundle with Jotunn and, once the game's
 * prefabs exist, adds one of them to the Greyling's drop table. Awake loads the bundle, then looks
 * up the assets, then registers the items, in that order. Those stages pass results along through
 * the bundle field and the static prefab fields, and drop setup is deferred to the
 * prefab-registered event. Each stage catches and logs its own exceptions, so a failure early on
 * shows up later as missing assets rather than stopping the plugin.
 */
using BepInEx;
using Jotunn.Utils;
using Jotunn.Configs;
using Jotunn.Entities;
using Jotunn.Managers;
using Jotunn.Extensions;
using System;
using UnityEngine;
using System.Reflection;

namespace Runecrafting
{
    /// <summary>
    /// Jotunn's compatibility attribute requires every peer to run this mod, with versions compared
    /// up to the minor number.
    /// </summary>
    [BepInPlugin(PluginGUID, PluginName, PluginVersion)]
    [NetworkCompatibility(CompatibilityLevel.EveryoneMustHaveMod, VersionStrictness.Minor)]
    [BepInDependency(Jotunn.Main.ModGuid)]
    internal class Runecrafting : BaseUnityPlugin
    {
        public const string PluginGUID = "peldelia.Runecrafting";
        public const string PluginName = "Runecrafting";
        public const string PluginVersion = "0.0.1";

        #region [Declarations]
        /// <summary>
        /// Stays null if LoadBundle fails; LoadAssets then throws on first use, and its catch logs
        /// that.
        /// </summary>
        public AssetBundle MyBundle;
        /// <summary>
        /// These prefab fields are filled by LoadAssets and read by AddRunes, so they stay null
        /// until LoadAssets has run.
        /// </summary>
        public static GameObject LesserOdin;
        public static GameObject LesserFrigga;
        public static GameObject LesserFreyja;
        public static GameObject LesserHeimdall;
        public static GameObject LesserThor;
        public static GameObject LesserNjord;
        public static GameObject LesserSigil;

        public static bool isModded = true;
        #endregion

        private void Awake()
        {
            LoadBundle();
            LoadAssets();
            AddRunes();
            // Greyling can't be edited during Awake because the game's prefabs aren't registered
            // yet; AddDrops waits for Jotunn to raise this event.
            PrefabManager.OnPrefabsRegistered += AddDrops;
        }

        #region [Setup]
        private void LoadBundle()
        {
            try
            {
                MyBundle = AssetUtils.LoadAssetBundleFromResources("lesser_sigils", Assembly.GetExecutingAssembly());
            }
            catch (Exception ex)
            {
                Logger.LogWarning($"Exception caught while loading bundle: {ex}");
            }
        }

        private void LoadAssets()
        {
            // One try covers all seven lookups, so an exception on one leaves that field and every
            // later field unset.
            try
            {
                LesserOdin = MyBundle.LoadAsset<GameObject>("rc_lesser_odin");
                LesserFrigga = MyBundle.LoadAsset<GameObject>("rc_lesser_frigga");
                LesserFreyja = MyBundle.LoadAsset<GameObject>("rc_lesser_freyja");
                LesserHeimdall = MyBundle.LoadAsset<GameObject>("rc_lesser_heimdall");
                LesserThor = MyBundle.LoadAsset<GameObject>("rc_lesser_thor");
                LesserNjord = MyBundle.LoadAsset<GameObject>("rc_lesser_njord");
                LesserSigil = MyBundle.LoadAsset<GameObject>("rc_lesser_sigil");
            }
            catch (Exception ex)
            {
                Logger.LogWarning($"Exception caught while loading assets: {ex}");
            }
        }

        private void AddRunes()
        {
            // A single try block: if adding one item throws, every item after it in this order is
            // skipped.
            try
            {
                var odin = new CustomItem(LesserOdin, true);
                ItemManager.Instance.AddItem(odin);

                var thor = new CustomItem(LesserThor, true);
                ItemManager.Instance.AddItem(thor);

                var frigga = new CustomItem(LesserFrigga, true);
                ItemManager.Instance.AddItem(frigga);

                var freyja = new CustomItem(LesserFreyja, true);
                ItemManager.Instance.AddItem(freyja);

                var heimdall = new CustomItem(LesserHeimdall, true);
                ItemManager.Instance.AddItem(heimdall);

                var njord = new CustomItem(LesserNjord, true);
                ItemManager.Instance.AddItem(njord);

                var sigil = new CustomItem(LesserSigil, true);
                ItemManager.Instance.AddItem(sigil);
            }
            catch (Exception ex)
            {
                Logger.LogWarning($"Exception caught while adding runes: {ex}");
            }
        }
        #endregion

        #region [Mob Drops]
        private void AddDrops()
        {
            // Unsubscribing first means the handler runs once even if the event fires again.
            PrefabManager.OnPrefabsRegistered -= AddDrops;
            try
            {
                GameObject lesser_sigil = PrefabManager.Instance.GetPrefab("RC_Lesser_Sigil");

                GameObject greyling = PrefabManager.Instance.GetPrefab("Greyling");
                // If the Greyling prefab or its CharacterDrop is missing, the resulting exception
                // is caught below and no drop is added.
                CharacterDrop greyling_characterDrop = greyling.GetComponent<CharacterDrop>();
                // This edits the shared prefab, so every Greyling spawned afterwards carries the
                // extra entry. Only the first game start adds it.
                greyling_characterDrop.m_drops.Add(new CharacterDrop.Drop()
                {
                    m_amountMin = 1,
                    m_amountMax = 1,
                    m_chance = 100,
                    m_levelMultiplier = false,
                    m_onePerPlayer = false,
                    m_prefab = lesser_sigil
                });
            }
            catch (Exception ex)
            {
                // A failure here only logs, leaving the Greyling drop table as it was.
                Logger.LogWarning($"Exception caught while adding drops: {ex}");

            }
        }
        #endregion
    }
}
