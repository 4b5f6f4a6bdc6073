// Stand-in for the game Valheim: what a creature drops when it dies.
using System.Collections.Generic;
using UnityEngine;

public class CharacterDrop : MonoBehaviour
{
    public List<Drop> m_drops = new List<Drop>();

    public class Drop
    {
        public GameObject m_prefab;
        public int m_amountMin;
        public int m_amountMax;
        public float m_chance;
        public bool m_onePerPlayer;
        public bool m_levelMultiplier;
    }
}
