/*
 * Registers two custom items as a BepInEx plugin. Awake loads an embedded asset bundle as a
 * resource provider under the "@ExampleItemMod" prefix and builds two ItemDefs whose icon and
 * model paths point into that bundle. It then adds their language tokens, registers both items
 * with ItemAPI and subscribes two global event handlers. The kill handler may give the killer a
 * timed cloak buff scaled by their stack of the first item. The damage handler checks the hurt
 * character's stack of the second item and, on a roll, applies blight and cripple back to the
 * attacker.
 */
using BepInEx;
using R2API;
using R2API.Utils;
using UnityEngine;
using RoR2;

namespace CustomItems
{
    /// <summary>
    /// Makes this plugin load after R2API, so the APIs called in Awake are available.
    /// </summary>
    [BepInDependency(R2API.R2API.PluginGUID)]
    [BepInPlugin("com.FennoVex.RandomNewItems", "RandomNewItems", "0.1.2")]
    [R2APISubmoduleDependency(nameof(ItemAPI), nameof(ItemDropAPI), nameof(LanguageAPI), nameof(ResourcesAPI), nameof(AssetAPI), nameof(PrefabAPI))]
    public class NewItem : BaseUnityPlugin
    {
        /// <summary>
        /// Static definition of the cloak item, read by the death handler to get the killer's stack
        /// count.
        /// </summary>
        private static RoR2.ItemDef cloakKitDef;
        public float timeKeep = 0;

        /// <summary>
        /// The part before the colon must equal the prefix passed to AddBundleProvider, or these
        /// paths will not resolve through that provider.
        /// </summary>
        private const string ModPrefix = "@ExampleItemMod:";
        private const string PrefabPath = ModPrefix + "Assets/Import/PickupCloakKit.prefab";
        private const string IconPath = ModPrefix + "Assets/Import/PrototypeCloakKit.png";
        /// <summary>
        /// Definition of the item checked on the damaged character in the damage handler.
        /// </summary>
        public RoR2.ItemDef corruptAntidoteDef;

        public void Awake()
        {
            // Registers the embedded bundle first, so the prefixed icon and model paths in both
            // ItemDefs can be served from it.
            AddBundleProvider("@ExampleItemMod", RoR2NewItems.Properties.Resources.rorunitybunble);

            cloakKitDef = new RoR2.ItemDef
            {
                name = "EXAMPLE_CLOAKONKILL_NAME",
                nameToken = "EXAMPLE_CLOAKONKILL_NAME",
                pickupToken = "EXAMPLE_CLOAKONKILL_PICKUP",
                descriptionToken = "EXAMPLE_CLOAKONKILL_DESC",
                loreToken = "EXAMPLE_CLOAKONKILL_LORE",
                tier = RoR2.ItemTier.Tier3,
                pickupIconPath = IconPath,
                pickupModelPath = PrefabPath,
                canRemove = true,
                hidden = false
            };
            // Uses literal paths with the same prefix instead of the constants, so these asset
            // names must exist in the bundle as written.
            corruptAntidoteDef = new RoR2.ItemDef
            {
                name = "POISON_NAME",
                nameToken = "POISON_NAME",
                pickupToken = "POISON_PICKUP",
                descriptionToken = "POISON_DESC",
                loreToken = "POISON_LORE",
                tier = RoR2.ItemTier.Tier2,
                pickupIconPath = "@ExampleItemMod:Assets/Import/CorruptedAntidote.png",
                pickupModelPath = "@ExampleItemMod:Assets/Import/PickupCorruptAndtidote.prefab",
                canRemove = true,
                hidden = false
            };

            AddTokens();

            // One dictionary built from null is shared by both items, so no display rules are
            // supplied for either.
            var itemDisplayRules = new ItemDisplayRuleDict(null);

            var customItem = new CustomItem(cloakKitDef, itemDisplayRules);
            var customItem2 = new CustomItem(corruptAntidoteDef, itemDisplayRules);
            ItemAPI.Add(customItem);
            ItemAPI.Add(customItem2);
            RoR2.GlobalEventManager.onCharacterDeathGlobal += GlobalEventManager_onCharacterDeathGlobal;
            RoR2.GlobalEventManager.onServerDamageDealt += GlobalEventManager_onServerDamageDealt;
        }
        private void GlobalEventManager_onCharacterDeathGlobal(DamageReport report)
        {
            // Stops when there is no attacker object or body; Unity's overloaded bool test also
            // treats destroyed objects as missing.
            if (!report.attacker || !report.attackerBody) { return; }
            CharacterBody attackerCharacter = report.attackerBody;

            if (attackerCharacter.inventory)
            {
                int cloakonkillCount = attackerCharacter.inventory.GetItemCount(cloakKitDef.itemIndex);
                // The chance is a flat 15% whatever the stack, rolled with the killer's master so
                // its luck applies.
                if (cloakonkillCount > 0 && Util.CheckRoll(15, attackerCharacter.master))
                {
                    // Uses float division, so the duration is 3.5s for one stack and 4s for two,
                    // matching the description text.
                    attackerCharacter.AddTimedBuff(BuffIndex.Cloak, 3 + cloakonkillCount / 2f);
                }
            }
        }

        private void GlobalEventManager_onServerDamageDealt(DamageReport report)
        {
            if (!report.attacker || !report.attackerBody) { return; }
            CharacterBody attackerCharacter = report.attackerBody;

            CharacterBody victimCharacter = report.victimBody;
            // Characters without an inventory cannot hold the item and are skipped.
            if (victimCharacter.inventory)
            {
                int poisonCount = victimCharacter.inventory.GetItemCount(corruptAntidoteDef.itemIndex);
                // Roll chance is 17.25 + stacks * 2.75 percent, so one stack gives 20% and each
                // extra stack adds 2.75 points. The roll uses the victim's master, so the holder's
                // luck applies.
                if (poisonCount > 0 && Util.CheckRoll(17.25f + (poisonCount * 2.75f), victimCharacter.master))
                {
                    // The attacker is the dot target and the holder is the attacker argument, so the blight
                    // lands on whoever hurt the holder. The duration is 4 + stacks/2 seconds (one
                    // stack gives 4.5s), and the damage multiplier is 0.5 + stacks/2.
                    DotController.InflictDot(attackerCharacter.gameObject, victimCharacter.gameObject, DotController.DotIndex.Blight, 4 + (poisonCount/2f), .5f + (poisonCount/2f));
                    // Uses integer division, unlike the blight duration: one stack gives 4s, and
                    // two or three stacks give 5s.
                    attackerCharacter.AddTimedBuff(BuffIndex.Cripple, 4 + (poisonCount / 2));
                }
            }
        }

        /// <summary>
        /// Loads the bundle bytes, wraps them in a provider that answers paths starting with the
        /// prefix, and registers that provider with ResourcesAPI before returning the bundle.
        /// </summary>
        private static AssetBundle AddBundleProvider(string prefix, byte[] bundleBytes)
        {
            var exampleAssets = AssetBundle.LoadFromMemory(bundleBytes);
            var provider = new AssetBundleResourcesProvider(prefix, exampleAssets);

            ResourcesAPI.AddProvider(provider);
            return exampleAssets;
        }
        /// <summary>
        /// Adds the name, pickup text, and description for our item.
        /// </summary>
        private void AddTokens()
        {
            // Each key must match a token field in the ItemDefs exactly, or the game shows the raw
            // key.
            LanguageAPI.Add("EXAMPLE_CLOAKONKILL_NAME", "Cloak Kit");
            LanguageAPI.Add("EXAMPLE_CLOAKONKILL_PICKUP", "Chance to cloak on kill");
            LanguageAPI.Add("EXAMPLE_CLOAKONKILL_DESC", "Whenever you <style=cIsDamage>kill an enemy</style>, you have a <style=cIsUtility>15%</style> chance to cloak for <style=cIsUtility>3.5s</style> <style=cStack>(+0.5s per stack)");
            LanguageAPI.Add("EXAMPLE_CLOAKONKILL_LORE", "The delivery was unsuccessful. Dispatch has not managed to locate the package. We will report as soon as possible when more info comes in from Control. We cannot let them retrieve the package at any cost.\n\n\n\n\nFile Creation Date - 274 days ago");
            
            LanguageAPI.Add("POISON_NAME", "Corrupt Antidote");
            LanguageAPI.Add("POISON_PICKUP", "Chance to inflict blight to enemies who hurt you <style=cIsUtility>[60% of base damage per second]</style>");
            // The 20% and 4.5s figures come from the damage handler's formulas at one stack.
            LanguageAPI.Add("POISON_DESC", "Whenever an enemy <style=cIsDamage>damages you</style>, you have a <style=cIsUtility>20%</style> chance to inflict poison on them for <style=cIsUtility>4.5s</style> <style=cStack>(+0.5s per stack, + 2.75% per stack, damage mult 0.5 per stack)");
            LanguageAPI.Add("POISON_LORE", "idk man mods in beta there ain no lore");
        }
    }
}
