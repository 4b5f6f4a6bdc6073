/*
 * Both tests load the plugin through Host and simulate game starts with
 * PrefabManager.RegisterPrefabs, then check the registered prefabs, the logged output and the
 * Greyling's drops, using the static ItemManager and PrefabManager instances.
 */
using Example;
using Jotunn.Managers;
using System;
using System.IO;
using Xunit;

namespace Tests
{
    public class PluginTests
    {
        [Fact]
        public void LoadingRegistersTheRunesAndAFailedStepOnlyLogs()
        {
            var console = new StringWriter();
            // Captures what ManualLogSource.LogWarning writes to the console.
            Console.SetOut(console);
            Host.LoadPlugin();
            // With no Greyling, AddDrops fails, and the runes stay registered.
            PrefabManager.Instance.RegisterPrefabs();

            foreach (var rune in new[] { "Odin", "Frigga", "Freyja", "Heimdall", "Thor", "Njord" })
            {
                // GetPrefab answers null for an unregistered name, such as "RC_Lesser_Odin".
                Assert.NotNull(PrefabManager.Instance.GetPrefab("RC_Lesser_" + rune));
            }
            Assert.Contains("Exception caught while adding drops", console.ToString());
        }

        [Fact]
        public void GreylingDropsOneLesserSigilAfterTwoGameStarts()
        {
            // Play registers prefabs twice, so a single drop shows the second start added none.
            var drop = Assert.Single(Host.Play().m_drops);
            Assert.Equal(("RC_Lesser_Sigil", 1, 1, 100f), (drop.m_prefab?.name, drop.m_amountMin, drop.m_amountMax, drop.m_chance));
            Assert.Same(PrefabManager.Instance.GetPrefab("RC_Lesser_Sigil"), drop.m_prefab);
        }
    }
}
