/*
 * Drives one dungeon enemy: it scales its health and cooldowns by the player's kill count, bobs
 * vertically between two limits, and periodically pauses to fire an elemental shot. It takes
 * elemental damage from the player's shots. A boss, marked by having form sprites, also cycles
 * through Fire, Water and Grass. Once health reaches zero, Update switches to a timed death
 * sequence with blood bursts, then pays the player, advances the kill counters and loads the
 * matching result scene.
 */
using UnityEngine;

public class Enemy : MonoBehaviour
{
    public AbilityButton.AbilityType m_type;
    public float movementCDMax = 0.4f;
    public float movementCooldown;
    public int movementDirection = +1;
    public float attackCDMax = 2.5f;
    public float attackCooldown;
    public GameObject m_ammo;
    public int m_health = 10;
    public float m_deathTimer = 1.5f;
    public float m_explosionTimer = 0.0f;
    public float m_formChangeCooldown = 4.0f;
    public Sprite[] m_bossForms;

    Player m_player;

    // Use this for initialization
    void Start ()
    {
        m_player = GameObject.Find("Player").GetComponent<Player>();

        // Difficulty grows by 0.1 per kill from 0.5. With 0 kills, health 10 becomes 5 and the 2.5
        // s attack period becomes 5 s. With 10 kills, difficulty is 1.5, health is 15 and the
        // attack period is about 1.67 s.
        float difficulty = 0.5f + m_player.m_monstersKilled * 0.1f;
        m_health = (int)(m_health * difficulty);
        attackCDMax = attackCDMax / difficulty;
        movementCDMax = movementCDMax / difficulty;
        movementCooldown = movementCDMax;
        attackCooldown = attackCDMax;
    }
	
	// Update is called once per frame
	void Update ()
    {
        // During the death sequence the early return below stops movement, form changes and
        // attacks.
        if (m_health <= 0)
        {
            m_deathTimer -= Time.deltaTime;
            m_explosionTimer -= Time.deltaTime;

            if (m_explosionTimer <= 0.0f)
            {
                // The explosion timer starts at zero, so the first burst comes on the first dying
                // frame. Integer Random.Range excludes its upper bound, so each offset is -2 to 1.
                m_player.SpawnBlood(2, transform.position + new Vector3(2, 2, 0) + new Vector3(Random.Range(-2, 2), Random.Range(-2, 2), Random.Range(-2, 2)));
                m_explosionTimer = 0.1f;
            }

            if (m_deathTimer <= 0)
            {
                m_player.m_money += 5;
                m_player.m_monstersUntilShop--;
                m_player.m_monstersKilled++;

                // A non-empty boss-form array is what marks this enemy as the boss.
                if (m_bossForms.Length > 0)
                {
                    Application.LoadLevel("KilledBoss");
                }
                else
                {
                    Application.LoadLevel("KilledEnemy");
                }
            }

            return;
        }

        if (m_bossForms.Length > 0)
        {
            m_formChangeCooldown -= Time.deltaTime;

            if (m_formChangeCooldown <= 0.0f)
            {
                // Later form changes come every 5 s; only the first one waits the initial 4 s.
                m_formChangeCooldown = 5.0f;

                // Stepping the enum moves Fire to Water to Grass; starting from Normal, the first
                // change lands on Fire.
                m_type = m_type + 1;

                // Values above Grass wrap back to Fire, so the boss only uses the three
                // elements.
                if (m_type > AbilityButton.AbilityType.Grass)
                {
                    m_type = AbilityButton.AbilityType.Fire;
                }

                switch (m_type)
                {
                    case AbilityButton.AbilityType.Fire:
                        // Form modifiers multiply onto the current values and cancel out over a
                        // full cycle, so each form always has the same cooldowns.
                        attackCDMax = attackCDMax / 2.0f;
                        movementCDMax = movementCDMax * 2.0f;
                        GetComponent<SpriteRenderer>().sprite = m_bossForms[0];
                        break;
                    case AbilityButton.AbilityType.Water:
                        attackCDMax = attackCDMax * 2.0f;
                        GetComponent<SpriteRenderer>().sprite = m_bossForms[1];
                        break;
                    case AbilityButton.AbilityType.Grass:
                        movementCDMax = movementCDMax / 2.0f;
                        GetComponent<SpriteRenderer>().sprite = m_bossForms[2];
                        break;
                }
            }
        }

        movementCooldown -= Time.deltaTime;
        attackCooldown -= Time.deltaTime;

        if (movementCooldown <= 0)
        {
            // Adding the period back, rather than resetting it, keeps any extra pause added by
            // StopToShoot as well as leftover frame time.
            movementCooldown += movementCDMax;

            transform.position += new Vector3(0, movementDirection, 0);

            // ANTI_NOOB_MODE!
            if (m_player.m_monstersKilled >= 10)
            {
                GameObject lastAmmo = null;
                GameObject[] ammos = GameObject.FindGameObjectsWithTag("Ammo");

                for (int i = 0; i < ammos.Length; i++ )
                {
                    if (ammos[i].GetComponent<Ammo>().shotByPlayer && 
                        (lastAmmo == null || 
                         ammos[i].transform.position.x > lastAmmo.transform.position.x))
                    {
                        lastAmmo = ammos[i];
                    }
                }
            }
            
            // Turns around at y -9 and 6; the check runs after the step, so the enemy reaches each
            // limit before reversing.
            if (transform.position.y <= -9)
            {
                movementDirection = +1;
            }
            else if (transform.position.y >= 6)
            {
                movementDirection = -1;
            }
        }

        if (attackCooldown <= 0)
        {
            attackCooldown = attackCDMax;

            StopToShoot(m_ammo);
        }
	}

    public void StopToShoot(GameObject ammo)
    {
        // Delays the next vertical step by 1.5 periods, so the enemy holds still briefly while
        // firing.
        movementCooldown += movementCDMax * 1.5f;

        GameObject shot = (GameObject)Instantiate(m_ammo, transform.position + new Vector3(-3, 3, 0), Quaternion.identity);
        // A negative direction sends the shot leftward, opposite to the player's shots; its
        // element matches the enemy's current form.
        shot.GetComponent<Ammo>().movementDirection = -1;
        shot.GetComponent<Ammo>().m_type = m_type;
    }

    /// <summary>
    /// Damage is 4 for a countering element, 1 for a resisted one and 2 otherwise, times 1 plus the
    /// attacker's ability level. Example: Water at level 2 against Fire does 4 * 3 = 12.
    /// </summary>
    public void TakeDamage(AbilityButton.AbilityType type, Vector3 pos)
    {
        // pow becomes 2 when the shot counters this enemy's element, 0 when it is resisted, and
        // stays 1 otherwise, including Normal enemies or Normal shots. It also sets the blood
        // intensity.
        int pow = 1;

        // Fire defeats Grass, Grass defeats Water, Water defeats Fire
        switch (m_type)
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
     
        m_player.SpawnBlood(pow, pos);

        int dmg = System.Math.Max(1, pow*2);
        
        m_health -= dmg * (1 + m_player.GetAbilityLevel(type));

        if (m_health <= 0)
        {
            // Clearing every shot and freezing the player's movement stops further hits while the
            // death sequence in Update plays out.
            m_player.FreezeAndKillBullets();
        }
    }
}
