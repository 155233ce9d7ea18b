// The game's part and no more: loads the plug-in as BepInEx does, then raises the game's events.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using BepInEx;
using CustomItems;
using R2API;
using RoR2;
using UnityEngine;

public static class Game
{
    public static void Main(string[] args)
    {
        // With no arguments the run uses 1 stack and 20 events; each argument is read with
        // int.Parse, so text that is not a number throws.
        int stacks = args.Length > 0 ? int.Parse(args[0]) : 1;
        int events = args.Length > 1 ? int.Parse(args[1]) : 20;
        // The name and version come from the attribute on the plug-in's class, read by reflection
        // as the loader would find it.
        var plugin = typeof(NewItem).GetCustomAttribute<BepInPlugin>();
        Console.WriteLine($"{plugin.Name} {plugin.Version}");
        Load();
        for (int i = 0; i < ItemCatalog.itemCount; i++)
        {
            ItemDef item = ItemCatalog.GetItemDef((ItemIndex)i);
            // GetProvider looks up the text before the first colon, so an icon path
            // "@Prefix:Assets/Icon.png" counts as served only if a provider was registered with
            // the prefix "@Prefix".
            bool served = ResourcesAPI.GetProvider(item.pickupIconPath) != null && ResourcesAPI.GetProvider(item.pickupModelPath) != null;
            Console.WriteLine($"item {i}: {Language.GetString(item.nameToken)}, {item.tier}: {Language.GetString(item.pickupToken)} (icon and model served: {served})");
        }

        // Seeding before any event makes the rolls, and so the printed tallies, the same on every
        // run.
        UnityEngine.Random.InitState(1);
        CharacterBody player = Spawn("player", "EXAMPLE_CLOAKONKILL_NAME", stacks);
        // The monster gets a count of 0, so it holds no stacks of whatever index the null name
        // resolves to.
        CharacterBody monster = Spawn("monster", null, 0);
        for (int i = 0; i < events; i++)
        {
            GlobalEventManager.OnCharacterDeath(new DamageReport { attacker = player.gameObject, attackerBody = player, victimBody = monster });
        }
        // This sends a death with neither attacker nor attackerBody set, the case the printed line
        // reports separately.
        GlobalEventManager.OnCharacterDeath(new DamageReport { victimBody = monster });
        Console.WriteLine($"{stacks} Cloak Kit(s), {events} kills and a death with no attacker; (buff, seconds) on the player: {Tally(player.timedBuffs)}");

        // A fresh player with the second item replaces the first, while the same monster now does
        // the attacking.
        player = Spawn("player", "POISON_NAME", stacks);
        for (int i = 0; i < events; i++)
        {
            GlobalEventManager.ServerDamageDealt(new DamageReport { attacker = monster.gameObject, attackerBody = monster, victimBody = player });
        }
        // GetComponent gives null when no dot was ever inflicted, so the ?. yields null and Tally
        // prints none; each entry names its attacker by its GameObject name.
        var dots = monster.gameObject.GetComponent<DotController>()?.dots.Select(dot => (dot.dotIndex, dot.duration, dot.damageMultiplier, dot.attacker.name));
        Console.WriteLine($"{stacks} Corrupt Antidote(s), {events} hits on the player; (dot, seconds, multiplier, by) on the monster: {Tally(dots)}; (buff, seconds): {Tally(monster.timedBuffs)}");
    }

    // What BepInEx does: put the plug-in on a GameObject and start it.
    public static void Load()
    {
        new GameObject().AddComponent<NewItem>().Awake();
    }

    public static CharacterBody Spawn(string name, string itemName, int count)
    {
        var body = new GameObject { name = name }.AddComponent<CharacterBody>();
        body.inventory = body.gameObject.AddComponent<Inventory>();
        body.inventory.GiveItem(ItemCatalog.FindItemIndex(itemName), count);
        return body;
    }

    // Counts each kind of entry; null or empty is none.
    private static string Tally<T>(IEnumerable<T> entries)
    {
        // Tuples group by value, so 20 identical (Cloak, 3.5) entries print as "20 x (Cloak,
        // 3.5)".
        var groups = (entries ?? new T[0]).GroupBy(entry => entry).Select(group => $"{group.Count()} x {group.Key}");
        return groups.Any() ? string.Join(", ", groups) : "none";
    }
}
