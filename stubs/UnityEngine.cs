// Stand-in for the Unity engine: game objects with their components, and asset bundles, in memory.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
    }

    public class MonoBehaviour : Object
    {
    }

    public class GameObject : Object
    {
        private readonly List<object> components = new List<object>();

        public GameObject(string name)
        {
            this.name = name;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        // As in Unity, adding a behaviour creates it and runs its Awake.
        public void AddComponent(Type type)
        {
            object component = Activator.CreateInstance(type, true);
            components.Add(component);
            type.GetMethod("Awake", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(component, null);
        }
    }

    public class AssetBundle : Object
    {
        private readonly List<GameObject> prefabs;

        internal AssetBundle(IEnumerable<string> prefabNames)
        {
            prefabs = prefabNames.Select(prefabName => new GameObject(prefabName)).ToList();
        }

        // Unity ignores case in asset names, and answers null for one that the bundle lacks.
        public T LoadAsset<T>(string name) where T : Object
        {
            return prefabs.FirstOrDefault(prefab => string.Equals(prefab.name, name, StringComparison.OrdinalIgnoreCase)) as T;
        }
    }
}
