// The host's part of the game: the prefabs and levels that the scripts name, built in code with just
// the objects, components and field values that they look up, and blank placeholder sprites.
using System;
using System.Linq;
using UnityEngine;

public static class Levels
{
    static GameObject ammo, blood;
    static GameObject[] monsters;

    // Registers the levels, loads "Start" and runs frames until Player.Start has opened "Title".
    public static void Boot()
    {
        Engine.Reset();
        ammo = Box("Ammo", 0, 0, 1, 1);
        ammo.tag = "Ammo";
        ammo.AddComponent<Ammo>().m_sprites = Sprites("ammo_", "normal fire water grass");
        Engine.Prefab(ammo);
        blood = Drawn("Blood", 0, 0);
        blood.AddComponent<Animator>();
        blood.AddComponent<ExpireAndSetToBackground>();
        Engine.Prefab(blood);
        // In MonsterType order; each starts as the AbilityType of the same value, the boss as Normal.
        monsters = new GameObject[4];
        for (int i = 0; i < monsters.Length; i++)
        {
            monsters[i] = Box(((Player.MonsterType)i).ToString(), 0, 0, 4, 6);
            Enemy enemy = monsters[i].AddComponent<Enemy>();
            enemy.m_ammo = ammo;
            enemy.m_type = (AbilityButton.AbilityType)i;
            enemy.m_bossForms = i == 0 ? Sprites("boss_", "fire water grass") : new Sprite[0];
            Engine.Prefab(monsters[i]);
        }

        Engine.levels["Start"] = Start;
        foreach (string name in new[] { "Title", "KilledEnemy", "KilledBoss", "Lose", "Credits" })
        {
            Engine.levels[name] = Continue;
        }
        Engine.levels["SelectPath"] = SelectPath;
        Engine.levels["Dungeon"] = Dungeon;
        Engine.levels["Shop"] = Shop;
        Application.LoadLevel("Start");
        do Engine.Frame(Program.FrameTime); while (Engine.Loading);
    }

    static void Start()
    {
        AddCamera();
        Player player = new GameObject("Player").AddComponent<Player>();
        player.m_ammo = ammo;
        player.m_blood = blood;
        player.m_monstersUntilShop = 2;
    }

    static void Continue()
    {
        AddCamera();
        Box("CONTINUE", 0, -10, 10, 3).AddComponent<ClickToContinue>();
    }

    static void SelectPath()
    {
        AddCamera();
        Box("PATH_LEFT", -10, 0, 8, 12).AddComponent<SelectMonster>().m_monsterSprites = Sprites("monster_", "boss fire water grass");
        Box("PATH_RIGHT", 10, 0, 8, 12).AddComponent<SelectMonster>().m_monsterSprites = Sprites("monster_", "boss fire water grass");
    }

    // The player bobs between y -9 and 7 at x -12, the monster between -9 and 6 at x 5 to 9, and
    // their shots fly between them; the buttons lie below all of these.
    static void Dungeon()
    {
        AddCamera();
        GameObject player = Box("PLAYER_DEFAULT", -12, 5, 4, 6);
        player.AddComponent<PlayerVisMovement>();
        foreach (string part in "DAMAGE1 EYES_FIRE EYES_GRASS DAMAGE2 DAMAGE3 EYES_WATER AURA_FIRE AURA_GRASS AURA_WATER".Split(' '))
        {
            Drawn("PLAYER_" + part, -12, 5, player.transform);
        }
        new GameObject("SpawnEnemy").AddComponent<SpawnEnemy>().enemies = monsters;
        string[] abilities = { "NORMAL", "FIRE", "WATER", "GRASS", "STOP" };
        for (int i = 0; i < abilities.Length; i++)
        {
            GameObject button = Box("ABILITY_" + abilities[i], 6 * i - 12, -14, 3, 3);
            button.AddComponent<AbilityButton>().m_type = Ability(abilities[i]);
            Drawn("LOCK", 6 * i - 12, -14, button.transform);
            Pips(button, -12);
        }
    }

    static void Shop()
    {
        AddCamera();
        GameObject buy = Box("BuyButton", 12, -12, 8, 3);
        buy.GetComponent<SpriteRenderer>().enabled = false;
        buy.GetComponent<BoxCollider2D>().enabled = false;
        buy.AddComponent<BuyButton>();
        for (int i = 1; i <= 3; i++)
        {
            Drawn("SHOP_CURTAINS" + i, 0, 12).GetComponent<SpriteRenderer>().enabled = false;
            Drawn("SHOP_SHOPKEEPERDRESS" + i, -20, 0).GetComponent<SpriteRenderer>().enabled = false;
        }
        string[] abilities = { "NORMAL", "FIRE", "WATER", "GRASS" };
        for (int i = 0; i < abilities.Length; i++)
        {
            GameObject tile = Box("SHOP_" + abilities[i], 6 * i - 6, 0, 5, 5);
            tile.AddComponent<SelectShopAbilityButton>().m_type = Ability(abilities[i]);
            Digits(Drawn("PRICE", 6 * i - 6, -4, tile.transform));
            Drawn("LOCK", 6 * i - 6, 0, tile.transform);
            Pips(tile, 3);
        }
        Box("ExitButton", 22, -12, 8, 3).AddComponent<ExitButton>();
        Digits(Drawn("SPEECHBUBBLE_LEFT", -12, 8));
    }

    static void AddCamera()
    {
        GameObject camera = new GameObject("Main Camera");
        camera.tag = "MainCamera";
        camera.transform.position = new Vector3(0, 0, -10);
        camera.AddComponent<Camera>();
        camera.AddComponent<CameraSizeFix>();
    }

    // An object drawn with a blank sprite of its own name.
    static GameObject Drawn(string name, float x, float y, Transform parent = null)
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent);
        go.transform.position = new Vector3(x, y, 0);
        go.AddComponent<SpriteRenderer>().sprite = new Sprite(name.ToLower());
        return go;
    }

    // A drawn object with a width × height BoxCollider2D: clickable, and met by shots.
    static GameObject Box(string name, float x, float y, float width, float height)
    {
        GameObject go = Drawn(name, x, y);
        go.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
        return go;
    }

    static Sprite[] Sprites(string prefix, string names)
    {
        return names.Split(' ').Select(name => new Sprite(prefix + name)).ToArray();
    }

    static AbilityButton.AbilityType Ability(string name)
    {
        return (AbilityButton.AbilityType)Enum.Parse(typeof(AbilityButton.AbilityType), name, true);
    }

    // The improvement level child: one pip sprite per level.
    static void Pips(GameObject parent, float y)
    {
        Drawn("LEVEL", parent.transform.position.x, y, parent.transform).AddComponent<ImprovementLevel>().m_improvementLevels = Sprites("level_", "1 2 3 4 5");
    }

    // Two digit children, tens then ones.
    static void Digits(GameObject parent)
    {
        for (int i = 0; i < 2; i++)
        {
            Vector3 at = parent.transform.position;
            Drawn("DIGIT", at.x + i - 0.5f, at.y, parent.transform).AddComponent<DisplayNumber>().m_numbers = Sprites("digit_", "0 1 2 3 4 5 6 7 8 9");
        }
    }
}
