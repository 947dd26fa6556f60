/*
 * Plays the game through the same host as the start program, with a reboot before each test so
 * that each one begins on Title with a fresh kept Player. Most play goes through Program.Run
 * commands at 0.02 seconds a frame. Tests reach a state quickly by setting Player or Enemy fields
 * or by opening a level directly with Open. Lookups go through GameObject.Find, which sees only
 * active objects, so after a level change they find the new level's objects.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using Type = AbilityButton.AbilityType;

// One test a job, played through the program's own levels and commands, then the rules they rest on.
public class GameTests
{
    public GameTests()
    {
        Levels.Boot();
    }

    /// <summary>
    /// Looked up on each use because a level can replace the Player, and with no active object of
    /// that name this throws NullReferenceException.
    /// </summary>
    static Player player
    {
        get { return GameObject.Find("Player").GetComponent<Player>(); }
    }

    static string Level
    {
        get { return Application.loadedLevelName; }
    }

    static bool Drawn(string name)
    {
        return GameObject.Find(name).GetComponent<SpriteRenderer>().enabled;
    }

    static Ammo[] PlayerShots(Type type)
    {
        return Object.FindObjectsOfType<Ammo>().Where(shot => shot.shotByPlayer && shot.m_type == type).ToArray();
    }

    static void Run(string command)
    {
        Program.Run(command);
    }

    /// <summary>
    /// LoadLevel only records the name; the following frame destroys the old level's unkept
    /// objects, builds the new level, and runs Start and then one Update on its scripts.
    /// </summary>
    static void Open(string level)
    {
        Application.LoadLevel(level);
        Engine.Frame(Program.FrameTime);
    }

    // Opens Dungeon against a monster of the given type, with the player stopped by Space at y 5.
    static Enemy Fight(Player.MonsterType type)
    {
        Open("SelectPath");
        // Set after Open's frame has run the card's Start and before the click calls OnMouseDown
        // directly, so the click sees this type.
        GameObject.Find("PATH_LEFT").GetComponent<SelectMonster>().m_monsterType = type;
        Run("click PATH_LEFT");
        // A key is seen only in the frame after it is queued, so the one-frame wait delivers Space
        // to the Dungeon that the click's frame loaded.
        Run("key space");
        Run("wait 0.02");
        return Object.FindObjectsOfType<Enemy>().Single();
    }

    [Fact]
    public void BootOpensTitleWithTheKeptPlayer()
    {
        Assert.Equal("Title", Level);
        Assert.NotNull(GameObject.Find("Player"));
        Assert.True(player.m_shopAvailableAbilities[Type.Normal]);
    }

    [Fact]
    public void ContinueFollowsTheLevelFlow()
    {
        Run("click CONTINUE");
        Assert.Equal("SelectPath", Level);
        Open("KilledEnemy");
        Run("click CONTINUE");
        Assert.Equal("SelectPath", Level);
        // With no monsters left before the shop, KilledEnemy's continue is expected to lead to
        // Shop instead of SelectPath.
        player.m_monstersUntilShop = 0;
        Open("KilledEnemy");
        Run("click CONTINUE");
        Assert.Equal("Shop", Level);
        Open("KilledBoss");
        Run("click CONTINUE");
        Assert.Equal("Credits", Level);
        Run("click CONTINUE");
        Assert.Equal("SelectPath", Level);

        // Kept so the test can check that Lose's continue destroys this Player, since a destroyed
        // object converts to false.
        Player lost = player;
        Open("Lose");
        Run("click CONTINUE");
        Run("wait 0.02");
        Assert.Equal("Title", Level);
        Assert.False(lost);
        Assert.Single(Object.FindObjectsOfType<Player>());
    }

    [Fact]
    public void PathCardPicksTheMonsterOfTheDungeon()
    {
        Run("click CONTINUE");
        Assert.InRange((int)GameObject.Find("PATH_RIGHT").GetComponent<SelectMonster>().m_monsterType, 1, 3);
        // Indexed by MonsterType value, but only entries 1 to 3 are read, which gives spawn x
        // values of 6, 5 and 9.
        float[] spawnX = { 9, 6, 5, 9 };
        for (int type = 1; type <= 3; type++)
        {
            Open("SelectPath");
            GameObject.Find("PATH_RIGHT").GetComponent<SelectMonster>().m_monsterType = (Player.MonsterType)type;
            Run("click PATH_RIGHT");
            Assert.Equal("Dungeon", Level);
            Assert.Equal((Player.MonsterType)type, player.m_chosenMonster);
            Enemy monster = Object.FindObjectsOfType<Enemy>().Single();
            Assert.Equal(type, (int)monster.m_type);
            Assert.Equal(spawnX[type], monster.transform.position.x);
        }
    }

    [Fact]
    public void AbilityButtonsFireAndSpaceStops()
    {
        Fight(Player.MonsterType.Water);
        PlayerVisMovement body = GameObject.Find("PLAYER_DEFAULT").GetComponent<PlayerVisMovement>();
        Assert.False(body.move);
        Run("click ABILITY_FIRE");
        Assert.Equal(-6, PlayerShots(Type.Fire).Single().transform.position.x);
        Run("click ABILITY_FIRE");
        Assert.Single(PlayerShots(Type.Fire));
        Run("key space");
        Run("wait 0.02");
        Assert.True(body.move);

        Run("wait 1");
        // On the default 1920 × 1080 screen with camera size 16, this point maps to x 0 and y (67
        // / 1080 × 2 − 1) × 16 ≈ −14.01, inside ABILITY_WATER's 3 × 3 box at (0, −14).
        Run("touch 960 67");
        Run("wait 0.02");
        Assert.Single(PlayerShots(Type.Water));
        Assert.False(player.m_mouseEnabledForIngameAbilities);
        Run("wait 1");
        Run("click ABILITY_FIRE");
        Assert.Empty(PlayerShots(Type.Fire));
    }

    [Fact]
    public void ShotsKillTheMonsterForPayAndKilledEnemy()
    {
        player.m_abilityLevels[Type.Water] = 1;
        Enemy monster = Fight(Player.MonsterType.Fire);
        Assert.Equal(5, monster.m_health);
        Run("click ABILITY_WATER");
        Run("wait 1.2");
        // Two hits of 4, the Water-shot-on-Fire-monster value in
        // FireBeatsGrassBeatsWaterBeatsFire's table, leave 5 − 8 = −3.
        Assert.Equal(5 - 4 * 2, monster.m_health);
        Assert.Empty(GameObject.FindGameObjectsWithTag("Ammo"));
        Run("wait 1.5");
        Assert.Equal("KilledEnemy", Level);
        // One kill is expected to leave 5 money and 1 kill counted, and to bring
        // m_monstersUntilShop down from the 2 that Levels.Start sets to 1.
        Assert.Equal(5, player.m_money);
        Assert.Equal(1, player.m_monstersKilled);
        Assert.Equal(1, player.m_monstersUntilShop);
    }

    [Fact]
    public void MonsterShotsHurtThePlayerUntilLose()
    {
        Fight(Player.MonsterType.Grass);
        Run("click ABILITY_WATER");
        Run("wait 7");
        Assert.Equal(11 - 3, player.GetHealth());
        while (player.GetHealth() > 0) player.TakeDamage(Type.Grass, Vector2.zero);
        Run("wait 3.2");
        Assert.Equal("Lose", Level);
    }

    [Fact]
    public void BossChangesFormAndItsDeathOpensKilledBoss()
    {
        // With 16 kills set, the Dungeon reached through the shop's exit is expected to hold a
        // single boss whose type starts as Normal.
        player.m_monstersKilled = 16;
        player.m_money = 10;
        Open("Shop");
        Run("click SHOP_NORMAL");
        Run("click BuyButton");
        Run("click ExitButton");
        Assert.Equal("Dungeon", Level);
        Enemy boss = Object.FindObjectsOfType<Enemy>().Single();
        // At 3.9 s the boss is still Normal, and 0.2 s later it has its first form. Each form is
        // expected to hold through the next 4.8 s, so the form changes every 5 s.
        Run("wait 3.9");
        Assert.Equal(Type.Normal, boss.m_type);
        foreach (Type form in new[] { Type.Fire, Type.Water, Type.Grass, Type.Fire })
        {
            Run("wait 0.2");
            Assert.Equal(form, boss.m_type);
            Assert.Equal("boss_" + form.ToString().ToLower(), boss.GetComponent<SpriteRenderer>().sprite.name);
            // The boss's shots would win the fight before the last form.
            player.RestoreHealth();
            Run("wait 4.8");
            Assert.Equal(form, boss.m_type);
        }
        while (boss.m_health > 0) boss.TakeDamage(Type.Water, Vector2.zero);
        Run("wait 1.6");
        Assert.Equal("KilledBoss", Level);
    }

    [Fact]
    public void ShopHealsSellsAndLetsOut()
    {
        player.m_monstersKilled = 9;
        player.m_money = 35;
        player.m_monstersUntilShop = 0;
        player.TakeDamage(Type.Normal, Vector2.zero);
        Open("Shop");
        // Opening the shop is expected to leave 17 health, even after the hit just taken.
        Assert.Equal(11 + 6, player.GetHealth());
        Assert.True(Drawn("SHOP_CURTAINS2") && Drawn("SHOP_SHOPKEEPERDRESS2"));
        Assert.False(Drawn("SHOP_CURTAINS1") || Drawn("SHOP_CURTAINS3") || Drawn("SHOP_SHOPKEEPERDRESS3"));
        Assert.False(Drawn("ExitButton"));
        Assert.False(Drawn("BuyButton"));

        Run("click SHOP_FIRE");
        Run("click BuyButton");
        // The purchases cost 10 and then 20, leaving 25 and then 5; the bubble's digits, tens then
        // ones, show 2 and 5 for 25.
        Assert.Equal(25, player.m_money);
        Assert.Equal(1, player.GetAbilityLevel(Type.Fire));
        Assert.True(Drawn("BuyButton"));
        Transform speech = GameObject.Find("SPEECHBUBBLE_LEFT").transform;
        Assert.Equal(2, speech.GetChild(0).GetComponent<DisplayNumber>().m_number);
        Assert.Equal(5, speech.GetChild(1).GetComponent<DisplayNumber>().m_number);
        Run("click BuyButton");
        Assert.Equal(5, player.m_money);
        Assert.Equal(2, player.GetAbilityLevel(Type.Fire));
        // With 5 money left, the buy button is expected to be hidden and the bubble's tens digit
        // blanked.
        Assert.False(Drawn("BuyButton"));
        Assert.False(speech.GetChild(0).GetComponent<SpriteRenderer>().enabled);

        Assert.True(Drawn("ExitButton"));
        Run("click ExitButton");
        Assert.Equal(2, player.m_monstersUntilShop);
        Assert.Equal("SelectPath", Level);
    }

    [Fact]
    public void CameraKeepsSixteenUnitsOnPortraitScreens()
    {
        Assert.Equal(16, Camera.main.orthographicSize);
        Run("screen 1080 1920");
        Run("wait 0.02");
        // Size 28 on the portrait screen gives a half-width of 28 × 1080 / 1920 = 15.75, close to
        // the landscape half-height of 16.
        Assert.Equal(28, Camera.main.orthographicSize);
    }

    [Fact]
    public void BloodGoesBehindAfterFourTenths()
    {
        player.SpawnBlood(1, Vector2.zero);
        SpriteRenderer blood = GameObject.Find("Blood(Clone)").GetComponent<SpriteRenderer>();
        // 19 frames (0.38 s) and then 2 more (0.42 s) fall on either side of the switch at 0.4 s.
        Run("wait 0.38");
        Assert.Equal(0, blood.sortingOrder);
        Run("wait 0.04");
        Assert.Equal(-1, blood.sortingOrder);
    }

    [Fact]
    public void PriceRisesByTenExceptNinetyNineAtLevelThree()
    {
        // The index is the ability level: each price is ten times the level plus one, except level
        // 3, which costs 99.
        int[] prices = { 10, 20, 30, 99, 50 };
        for (int level = 0; level < prices.Length; level++)
        {
            player.m_abilityLevels[Type.Grass] = level;
            Assert.Equal(prices[level], player.GetPrice(Type.Grass));
        }
    }

    [Fact]
    public void FireBeatsGrassBeatsWaterBeatsFire()
    {
        Enemy monster = Fight(Player.MonsterType.Fire);
        Type[] types = { Type.Normal, Type.Fire, Type.Water, Type.Grass };
        // Rows: the player's affinity or the monster's type; columns: the shot's Fire, Water, Grass.
        int[,] playerDamage = { { 2, 2, 2 }, { 2, 3, 1 }, { 1, 2, 3 }, { 3, 1, 2 } };
        int[,] monsterDamage = { { 2, 2, 2 }, { 2, 4, 1 }, { 1, 2, 4 }, { 4, 1, 2 } };
        for (int row = 0; row < 4; row++)
        {
            for (int column = 0; column < 3; column++)
            {
                player.m_playerAffinity = types[row];
                int health = player.GetHealth();
                player.TakeDamage(types[column + 1], Vector2.zero);
                Assert.Equal(playerDamage[row, column], health - player.GetHealth());

                monster.m_type = types[row];
                // Reset to 100 before each hit so each loss is measured on its own, and at most 4
                // damage a hit, the monster never reaches 0 in the loop.
                monster.m_health = 100;
                monster.TakeDamage(types[column + 1], Vector2.zero);
                Assert.Equal(monsterDamage[row, column], 100 - monster.m_health);
            }
        }
    }

    [Fact]
    public void DifficultyGrowsWithKills()
    {
        player.m_monstersKilled = 10;
        Enemy monster = Fight(Player.MonsterType.Fire);
        Assert.Equal(15, monster.m_health);
        // The third argument compares to 3 decimal places; 10 kills raise health from 5 to 15 and
        // divide both cooldowns by 1.5.
        Assert.Equal(2.5f / 1.5f, monster.attackCDMax, 3);
        Assert.Equal(0.4f / 1.5f, monster.movementCDMax, 3);
    }
}
