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
            Console.SetOut(console);
            Host.LoadPlugin();
            // A game with no Greyling: AddDrops fails, and the runes stay registered.
            PrefabManager.Instance.RegisterPrefabs();

            foreach (var rune in new[] { "Odin", "Frigga", "Freyja", "Heimdall", "Thor", "Njord" })
            {
                Assert.NotNull(PrefabManager.Instance.GetPrefab("RC_Lesser_" + rune));
            }
            Assert.Contains("Exception caught while adding drops", console.ToString());
        }
    }
}
