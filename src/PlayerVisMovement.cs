/*
 * Animates the player's sprite. Every frame it rebuilds the visible child sprites from the
 * affinity and health, bobs vertically like the enemies, and fires the shot that Player.Shoot
 * queued through StopToShoot. ToggleMove pauses or resumes the vertical bobbing, and
 * FreezeAndKillBullets stops it by zeroing the direction.
 */
using UnityEngine;

public class PlayerVisMovement : MonoBehaviour
{
	public static float movementCooldownMax = 0.1f;
    public GameObject m_ammo;

    private Player m_player;

    public float movementCooldown = movementCooldownMax;
    public int movementDirection = +1;
    public bool move = true;

    // Use this for initialization
    void Start ()
    {
        m_player = GameObject.Find("Player").GetComponent<Player>();
    }
	
	// Update is called once per frame
	void Update ()
    {
        // Disable all eye sprites
        for (int i = 0; i < 9; i++)
        {
            // Nine children are expected; each frame starts with all of them hidden, so only the
            // current affinity and health overlays remain visible.
            transform.GetChild(i).GetComponent<SpriteRenderer>().enabled = false;
        }

        // Enable the default eye sprite + affinity sprite + damage sprite depending on health
        switch (m_player.m_playerAffinity)
        {
            case AbilityButton.AbilityType.Fire:
                transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                transform.GetChild(6).GetComponent<SpriteRenderer>().enabled = true;
                break;
            case AbilityButton.AbilityType.Grass:
                transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = true;
                transform.GetChild(7).GetComponent<SpriteRenderer>().enabled = true;
                break;
            case AbilityButton.AbilityType.Water:
                transform.GetChild(5).GetComponent<SpriteRenderer>().enabled = true;
                transform.GetChild(8).GetComponent<SpriteRenderer>().enabled = true;
                break;
        }

        // The thresholds stack: at 5 health or less, all three damage overlays show.
        if (m_player.GetHealth() <= 15)
        {
            transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
        }
        if (m_player.GetHealth() <= 10)
        {
            transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = true;
        }
        if (m_player.GetHealth() <= 5)
        {
            transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;
        }

        // Move visually
        if (move)
        {
            // While paused the timer freezes, so no step is taken.
            movementCooldown -= Time.deltaTime;
        }

        // Shoot visually
        if (movementCooldown <= 0.9f && m_ammo != null)
        {
            // The timer normally sits at or below 0.1, so a queued shot goes out on the next frame
            // even while movement is paused. The shot takes the affinity's element at that moment.
            GameObject shot = (GameObject)Instantiate(m_ammo, transform.position + new Vector3(6, 1, 0), Quaternion.identity);
            shot.GetComponent<Ammo>().m_type = m_player.m_playerAffinity;
            shot.GetComponent<Ammo>().movementDirection = +1;
            shot.GetComponent<Ammo>().shotByPlayer = true;
            // Clearing the prefab reference makes each StopToShoot call produce exactly one shot.
            m_ammo = null;
        }

        // Movement
        if (movementCooldown <= 0)
        {
            movementCooldown += movementCooldownMax;

            transform.position += new Vector3(0, movementDirection, 0);

            // Bounces between y -9 and 7, one unit above the enemy's upper limit.
            if (transform.position.y <= -9)
            {
                movementDirection = +1;
            }
            else if (transform.position.y >= 7)
            {
                movementDirection = -1;
            }
        }
	}

    public void StopToShoot(GameObject ammo)
    {
        m_ammo = ammo;
    }

    public void ToggleMove()
    {
        move = !move;
    }
}
