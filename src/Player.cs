/*
 * Holds the run's lasting state on an object kept across scene loads, which other scripts find by
 * the name Player: health, money, kill and shop counters, ability levels and the current affinity.
 * Each frame it turns new touches into AbilityButton clicks, plays the death sequence once health
 * is gone, updates the money digits and runs down the ability cooldown. Shoot records the chosen
 * element as the affinity and queues a shot on PlayerVisMovement. That affinity then decides which
 * incoming enemy element hurts most in TakeDamage.
 */
using System.Collections.Generic;
using UnityEngine;

public class Player : MonoBehaviour
{
    /// <summary>
    /// Base health; RestoreHealth adds a kill bonus on top of it.
    /// </summary>
    static public int m_maxHealth = 11;

    public GameObject m_ammo;
    public int m_monstersKilled;

    public int m_monstersUntilShop;
    public int m_monstersUntilShopNext = 2;
    public int m_money;

    public float m_abilityCooldown;
    static public float m_abilityCooldownMax = 1.0f;

    public float m_explosionTimer;
    public AbilityButton.AbilityType m_playerAffinity;
    public GameObject m_blood;

    private int m_health = m_maxHealth;

    public Dictionary<AbilityButton.AbilityType, int> m_abilityLevels = new Dictionary<AbilityButton.AbilityType, int>();
    public Dictionary<AbilityButton.AbilityType, bool> m_shopAvailableAbilities = new Dictionary<AbilityButton.AbilityType, bool>();

    /// <summary>
    /// Fire, Water and Grass are 1 to 3, the range SelectMonster picks from, and the int value
    /// indexes its sprite array.
    /// </summary>
    public enum MonsterType
    {
        Boss,
        Fire,
        Water,
        Grass,
        COUNT,
        Blind,
        Empower,
        Fortify,
        Cure,
        NONE
    };

    public MonsterType m_chosenMonster = MonsterType.NONE;

    public float m_deathTimer = 3.0f;

    public bool m_mouseEnabledForIngameAbilities = true;

    // Use this for initialization
    void Start ()
    {
        // Default unlocks
        Unlock(AbilityButton.AbilityType.Normal);

        // Keeps this object, with all its counters, alive through every Application.LoadLevel
        // call.
        DontDestroyOnLoad(gameObject);

        Application.LoadLevel("Title");
    }
	
	// Update is called once per frame
	void Update ()
    {
        // Use Touch (mobile) input instead of MousePos (desktop) input if available
        if (Input.touchCount > 0)
        {
            // With this false, AbilityButton.OnMouseDown returns early, so a tap reaches
            // ProcessClick only through the loop below.
            m_mouseEnabledForIngameAbilities = false;

            for (int i = 0; i < Input.touchCount; ++i)
            {
                Touch touch = Input.GetTouch(i);

                if (touch.phase == TouchPhase.Began)
                {
                    // Construct a ray from the current touch coordinates
                    Vector3 wp = Camera.main.ScreenToWorldPoint(Input.GetTouch(i).rawPosition);
                    // A zero-direction ray acts as a point test and returns the collider under the
                    // touch, if there is one.
                    RaycastHit2D hit = Physics2D.Raycast(wp, Vector2.zero);

                    // Grab ability button component from tapped object
                    AbilityButton ab = hit.collider != null ? hit.collider.gameObject.GetComponent<AbilityButton>() : null;

                    // Successfule hit!
                    if (ab) 
                    {
                        Debug.Log("Touch click!");
                        ab.ProcessClick();
                    }
                }
            }
        }

        if (m_health <= 0)
        {
            // Only scenes containing the player sprite play the death sequence; elsewhere the
            // timers stay frozen.
            if (!GameObject.Find("PLAYER_DEFAULT")) return;

            m_deathTimer -= Time.deltaTime;
            m_explosionTimer -= Time.deltaTime;

            if (m_explosionTimer <= 0.0f)
            {
               SpawnBlood(2, GameObject.Find("PLAYER_DEFAULT").transform.position + new Vector3(2, 2, 0) + new Vector3(Random.Range(-2, 2), Random.Range(-2, 2), Random.Range(-2, 2)));
               m_explosionTimer = 0.1f;
            }

            if (m_deathTimer <= 0)
            {
                Application.LoadLevel("Lose");
            }

            return;
        }

        GameObject speech = GameObject.Find("SPEECHBUBBLE_LEFT");
        if (speech != null)
        {
            // Tens digit only visible if difference exists
            if (m_money >= 10)
            {
                speech.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
                // For example, 37 money shows 3 in the tens digit and 7 in the ones digit.
                speech.transform.GetChild(0).GetComponent<DisplayNumber>().m_number = m_money / 10;
            }
            else
            {
                speech.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
            }

            // Ones digit is always visible
            speech.transform.GetChild(1).GetComponent<DisplayNumber>().m_number = m_money % 10;
        }

        // The cooldown keeps falling below zero between shots; AbilityButton treats any value at
        // or below zero as ready.
        m_abilityCooldown -= Time.deltaTime;
	}

    public int GetPrice(AbilityButton.AbilityType type)
    {
        int level = 0;
        if (m_abilityLevels.ContainsKey(type))
        {
            level = m_abilityLevels[type];
        }

        // Level 0 costs 10, level 1 costs 20 and level 2 costs 30; at level 3 the price jumps to
        // 99.
        if (level == 3) return 99;
        return 10 * level + 10;
    }

    public int GetAbilityLevel(AbilityButton.AbilityType type)
    {
        if (m_abilityLevels.ContainsKey(type))
        {
            return m_abilityLevels[type];
        }
        return 0;
    }

    public bool IsUnlocked(AbilityButton.AbilityType type)
    {
        return true;
    }

    public void Unlock(AbilityButton.AbilityType type)
    {
        m_shopAvailableAbilities[type] = true;
    }

    public void Shoot(AbilityButton.AbilityType type)
    {
        if (type == AbilityButton.AbilityType.STOP)
        {
            GameObject.Find("PLAYER_DEFAULT").GetComponent<PlayerVisMovement>().ToggleMove();
        }
        else
        {
            // Sets one second before the next non-STOP ability; the STOP branch above never
            // touches this cooldown.
            m_abilityCooldown = m_abilityCooldownMax;

            // The affinity also selects the eye sprites shown by PlayerVisMovement.
            m_playerAffinity = type;

           GameObject.Find("PLAYER_DEFAULT").GetComponent<PlayerVisMovement>().StopToShoot(m_ammo);
        }
    }

    public void SpawnBlood(int intensity, Vector3 pos)
    {
        GameObject blood = (GameObject)GameObject.Instantiate(m_blood, pos + new Vector3(-3, -3, 0), Quaternion.identity);
        // Intensity is 0, 1 or 2 from the damage calculations, or 2 for death bursts.
        blood.GetComponent<Animator>().SetInteger("intensity", intensity);
    }

    public void TakeDamage(AbilityButton.AbilityType type, Vector3 pos)
    {
        int pow = 1;

        // Fire defeats Grass, Grass defeats Water, Water defeats Fire

        switch (m_playerAffinity)
        {
            case AbilityButton.AbilityType.Fire:
                if (type == AbilityButton.AbilityType.Water) pow = 2;
                if (type == AbilityButton.AbilityType.Grass) pow = 0;
                break;
            case AbilityButton.AbilityType.Water:
                if (type == AbilityButton.AbilityType.Grass) pow = 2;
                if (type == AbilityButton.AbilityType.Fire) pow = 0;
                break;
            case AbilityButton.AbilityType.Grass:
                if (type == AbilityButton.AbilityType.Fire) pow = 2;
                if (type == AbilityButton.AbilityType.Water) pow = 0;
                break;
        }

        SpawnBlood(pow, pos);

        // The loss is 3 when the shot counters the affinity, 1 when it is resisted and 2
        // otherwise; for example, a Fire affinity hit by Water loses 3. With a Normal affinity
        // every hit costs 2.
        m_health -= 1 + pow;
    }

    public void FreezeAndKillBullets()
    {
        GameObject[] playerShots = GameObject.FindGameObjectsWithTag("Ammo");

        for (int i = 0; i < playerShots.Length; i++)
        {
            // Removes every tagged shot, from enemies and the player alike.
            Destroy(playerShots[i]);
        }
        
        // A zero direction keeps the sprite in place even though its movement timer still runs.
        GameObject.Find("PLAYER_DEFAULT").GetComponent<PlayerVisMovement>().movementDirection = 0;
    }

    public void RestoreHealth()
    {
        // This uses integer division: 7 kills give 11 + 14/3 = 15.
        m_health = m_maxHealth + ((m_monstersKilled*2)/3);
    }

    public int GetHealth()
    {
        return m_health;
    }
}
