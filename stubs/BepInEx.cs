// Stand-in for BepInEx, the loader that finds the plug-in by its attribute and starts it in the game;
// it is not rebuilt, and the example does its part.
using System;
using UnityEngine;

namespace BepInEx
{
    public class BaseUnityPlugin : MonoBehaviour { }

    public class BepInPlugin : Attribute
    {
        public BepInPlugin(string guid, string name, string version)
        {
            Name = name;
            Version = version;
        }

        public string Name { get; }
        public string Version { get; }
    }

    public class BepInDependency : Attribute
    {
        public BepInDependency(string dependencyGuid) { }
    }
}
