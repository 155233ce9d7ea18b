// Stand-in for R2API, the modding library the plug-in is built on: a small working replacement of
// the members the plug-in calls, registering into the game's stand-in. It loads no assets.
using System;
using System.Collections.Generic;
using RoR2;
using UnityEngine;

namespace R2API
{
    public class R2API
    {
        public const string PluginGUID = "R2API";
    }

    public static class ItemAPI
    {
        // Puts the item into the game's catalog, which gives it the next index.
        public static void Add(CustomItem item)
        {
            item.ItemDef.itemIndex = (ItemIndex)ItemCatalog.itemDefs.Count;
            ItemCatalog.itemDefs.Add(item.ItemDef);
        }
    }

    public static class ItemDropAPI { }

    public static class AssetAPI { }

    public static class PrefabAPI { }

    public static class LanguageAPI
    {
        public static void Add(string token, string text)
        {
            Language.strings[token] = text;
        }
    }

    public interface IResourceProvider
    {
        string ModPrefix { get; }
    }

    public class AssetBundleResourcesProvider : IResourceProvider
    {
        public AssetBundleResourcesProvider(string modPrefix, AssetBundle bundle)
        {
            ModPrefix = modPrefix;
        }

        public string ModPrefix { get; }
    }

    public static class ResourcesAPI
    {
        private static readonly Dictionary<string, IResourceProvider> providers = new Dictionary<string, IResourceProvider>();

        public static void AddProvider(IResourceProvider provider)
        {
            providers[provider.ModPrefix] = provider;
        }

        // The provider that serves a path such as "@Prefix:Assets/Icon.png", or null.
        public static IResourceProvider GetProvider(string path)
        {
            providers.TryGetValue(path.Split(':')[0], out var provider);
            return provider;
        }
    }

    public class CustomItem
    {
        public CustomItem(ItemDef itemDef, ItemDisplayRuleDict itemDisplayRules)
        {
            ItemDef = itemDef;
        }

        public ItemDef ItemDef { get; }
    }

    public class ItemDisplayRuleDict
    {
        public ItemDisplayRuleDict(params ItemDisplayRule[] defaultRules) { }
    }
}

namespace R2API.Utils
{
    public class R2APISubmoduleDependency : Attribute
    {
        public R2APISubmoduleDependency(params string[] submodules) { }
    }
}
