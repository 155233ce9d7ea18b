/*
 * The plug-in is loaded once for the whole run, and each test starts from seed 7, so its rolls
 * repeat from run to run. Each test spawns bodies with Game.Spawn, raises deaths or hits through
 * GlobalEventManager, and then reads the buffs and dots those events recorded on the bodies.
 * Roll-based counts are checked against a range around the expected value rather than an exact
 * figure.
 */
using System.Linq;
using R2API;
using RoR2;
using Xunit;

// The tests share the game's static events and its seeded roll, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Awake subscribes static events, so the plug-in is loaded once for the whole run, as in the game.
public abstract class LoadedGame
{
    static LoadedGame()
    {
        Game.Load();
    }

    protected LoadedGame()
    {
        // xUnit builds a new instance for every test, so each test begins with the same roll
        // sequence whatever ran before it.
        UnityEngine.Random.InitState(7);
    }
}

public class LoadTests : LoadedGame
{
    [Fact]
    public void AwakeRegistersBothItemsTheirTextAndTheirBundle()
    {
        // Indexes 0 and 1 follow the order in which Awake adds the items, because ItemAPI.Add
        // gives each one the next catalog index.
        ItemDef cloakKit = ItemCatalog.GetItemDef(0), antidote = ItemCatalog.GetItemDef((ItemIndex)1);
        Assert.Equal(2, ItemCatalog.itemCount);
        Assert.Equal(("Cloak Kit", ItemTier.Tier3), (Language.GetString(cloakKit.nameToken), cloakKit.tier));
        Assert.Equal(("Corrupt Antidote", ItemTier.Tier2), (Language.GetString(antidote.nameToken), antidote.tier));
        // All four paths must share the prefix before the colon, "@ExampleItemMod", for
        // GetProvider to find the registered bundle provider.
        Assert.All(new[] { cloakKit.pickupIconPath, cloakKit.pickupModelPath, antidote.pickupIconPath, antidote.pickupModelPath },
            path => Assert.Equal("@ExampleItemMod", ResourcesAPI.GetProvider(path)?.ModPrefix));
    }
}

public class CloakKitTests : LoadedGame
{
    [Theory]
    [InlineData(1, 3.5f)]
    [InlineData(2, 4f)]
    public void AKillCloaksAtAFlatFifteenPercentForThreeSecondsAndHalfAStack(int stacks, float duration)
    {
        CharacterBody player = Game.Spawn("player", "EXAMPLE_CLOAKONKILL_NAME", stacks);
        for (int i = 0; i < 2000; i++)
        {
            // Every kill uses a new monster as the victim, so only the player's roll decides each
            // buff.
            GlobalEventManager.OnCharacterDeath(new DamageReport { attacker = player.gameObject, attackerBody = player, victimBody = Game.Spawn("monster", null, 0) });
        }
        // With a flat 15 percent chance, 2000 kills give about 300 cloaks; 240 to 360 allows 60
        // either way.
        Assert.InRange(player.timedBuffs.Count, 240, 360);
        // The duration is 3 seconds plus half a second per stack: 1 stack gives 3.5 and 2 stacks
        // give 4.
        Assert.All(player.timedBuffs, buff => Assert.Equal((BuffIndex.Cloak, duration), buff));
    }

    [Fact]
    public void ADeathWithNoAttackerCloaksNoOne()
    {
        CharacterBody player = Game.Spawn("player", "EXAMPLE_CLOAKONKILL_NAME", 1);
        for (int i = 0; i < 100; i++)
        {
            // The player is the victim and no attacker is set, so no one should get a buff.
            GlobalEventManager.OnCharacterDeath(new DamageReport { victimBody = player });
        }
        Assert.Empty(player.timedBuffs);
    }
}

public class CorruptAntidoteTests : LoadedGame
{
    private static CharacterBody MonsterThatHits(CharacterBody player, int hits)
    {
        CharacterBody monster = Game.Spawn("monster", null, 0);
        for (int i = 0; i < hits; i++)
        {
            GlobalEventManager.ServerDamageDealt(new DamageReport { attacker = monster.gameObject, attackerBody = monster, victimBody = player });
        }
        return monster;
    }

    [Fact]
    public void OneStackBlightsAndCripplesTheAttackerOnAFifthOfHits()
    {
        CharacterBody player = Game.Spawn("player", "POISON_NAME", 1);
        CharacterBody monster = MonsterThatHits(player, 2000);
        var dots = monster.gameObject.GetComponent<DotController>().dots;
        // One stack gives 17.25 + 2.75 = 20 percent, so 2000 hits average 400; 340 to 460 allows
        // 60 either way.
        Assert.InRange(dots.Count, 340, 460);
        // The blight sits on the attacking monster but is credited to the player who was hit, with
        // 4.5 seconds and a multiplier of 1.
        Assert.All(dots, dot => Assert.Equal((player.gameObject, DotController.DotIndex.Blight, 4.5f, 1f), dot));
        // Each proc must also add exactly one 4-second Cripple to the monster, so the buff count
        // matches the dot count.
        Assert.Equal(Enumerable.Repeat((BuffIndex.Cripple, 4f), dots.Count), monster.timedBuffs);
    }

    [Fact]
    public void TheChanceGrowsTwoPointSevenFivePerStackSoThirtyOneStacksAlwaysProc()
    {
        // 17.25 + 31 * 2.75 = 102.5 percent.
        CharacterBody monster = MonsterThatHits(Game.Spawn("player", "POISON_NAME", 31), 50);
        // Random.value is below 1, so value * 100 is always under 102.5 and all 50 hits proc.
        Assert.Equal(50, monster.gameObject.GetComponent<DotController>().dots.Count);
    }

    [Fact]
    public void AHitOnAVictimWithoutAnInventoryDoesNothing()
    {
        // This victim's inventory field is null, so the hit handler must bail out before any roll
        // or effect.
        CharacterBody monster = MonsterThatHits(new UnityEngine.GameObject().AddComponent<CharacterBody>(), 50);
        Assert.Null(monster.gameObject.GetComponent<DotController>());
        Assert.Empty(monster.timedBuffs);
    }
}
