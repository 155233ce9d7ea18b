// Stand-in for the game's own code (the RoR2 namespace), which is not rebuilt: plain versions of the
// members that the plug-in, R2API's stand-in and the example call, so that the plug-in's code runs.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace RoR2
{
    public enum ItemIndex { None = -1 }

    public enum ItemTier { Tier1, Tier2, Tier3 }

    public enum BuffIndex { Cloak, Cripple }

    public struct ItemDisplayRule { }

    public class ItemDef
    {
        public string name, nameToken, pickupToken, descriptionToken, loreToken, pickupIconPath, pickupModelPath;
        public ItemTier tier;
        public bool canRemove, hidden;
        public ItemIndex itemIndex = ItemIndex.None;
    }

    public static class ItemCatalog
    {
        internal static readonly List<ItemDef> itemDefs = new List<ItemDef>();

        public static int itemCount => itemDefs.Count;

        public static ItemDef GetItemDef(ItemIndex itemIndex)
        {
            return itemDefs[(int)itemIndex];
        }

        public static ItemIndex FindItemIndex(string itemName)
        {
            return itemDefs.Find(itemDef => itemDef.name == itemName)?.itemIndex ?? ItemIndex.None;
        }
    }

    public static class Language
    {
        internal static readonly Dictionary<string, string> strings = new Dictionary<string, string>();

        // The registered text, or else the token itself.
        public static string GetString(string token)
        {
            return strings.TryGetValue(token, out var text) ? text : token;
        }
    }

    public class CharacterMaster : MonoBehaviour { }

    public class Inventory : MonoBehaviour
    {
        private readonly Dictionary<ItemIndex, int> itemStacks = new Dictionary<ItemIndex, int>();

        public void GiveItem(ItemIndex itemIndex, int count)
        {
            itemStacks[itemIndex] = GetItemCount(itemIndex) + count;
        }

        public int GetItemCount(ItemIndex itemIndex)
        {
            return itemStacks.TryGetValue(itemIndex, out var count) ? count : 0;
        }
    }

    public class CharacterBody : MonoBehaviour
    {
        public Inventory inventory;
        public CharacterMaster master;
        public readonly List<(BuffIndex buff, float duration)> timedBuffs = new List<(BuffIndex, float)>();

        /// <summary>
        /// Only records the pair; unlike the game, which gives the body the buff and removes it
        /// when the time runs out, no buff is applied and nothing expires.
        /// </summary>
        public void AddTimedBuff(BuffIndex buffType, float duration)
        {
            timedBuffs.Add((buffType, duration));
        }
    }

    public class DamageReport
    {
        public GameObject attacker;
        public CharacterBody attackerBody, victimBody;
    }

    public static class GlobalEventManager
    {
        public static event Action<DamageReport> onCharacterDeathGlobal;
        public static event Action<DamageReport> onServerDamageDealt;

        // The game calls these when a character dies and when the server deals damage.
        public static void OnCharacterDeath(DamageReport damageReport)
        {
            onCharacterDeathGlobal?.Invoke(damageReport);
        }

        public static void ServerDamageDealt(DamageReport damageReport)
        {
            onServerDamageDealt?.Invoke(damageReport);
        }
    }

    public static class Util
    {
        // The master's luck is not modelled.
        public static bool CheckRoll(float percentChance, CharacterMaster effectOriginMaster)
        {
            return UnityEngine.Random.value * 100f < percentChance;
        }
    }

    public class DotController : MonoBehaviour
    {
        public enum DotIndex { Blight }

        public readonly List<(GameObject attacker, DotIndex dotIndex, float duration, float damageMultiplier)> dots = new List<(GameObject, DotIndex, float, float)>();

        /// <summary>
        /// Only appends the entry to the victim's list; unlike the game, no damage is dealt and
        /// nothing ticks or expires.
        /// </summary>
        public static void InflictDot(GameObject victimObject, GameObject attackerObject, DotIndex dotIndex, float duration, float damageMultiplier)
        {
            var controller = victimObject.GetComponent<DotController>() ?? victimObject.AddComponent<DotController>();
            controller.dots.Add((attackerObject, dotIndex, duration, damageMultiplier));
        }
    }
}
