/*
 * Moves a projectile one unit sideways every tenth of a second, damages the player or enemy it
 * touches, and then destroys itself. Enemy.StopToShoot and PlayerVisMovement set its direction,
 * type and owner flag right after instantiation, before Start runs.
 */
using UnityEngine;

public class Ammo : MonoBehaviour
{
	public static float movementCooldownMax = 0.1f;
    public AbilityButton.AbilityType m_type;
    public bool shotByPlayer = false;
    public Sprite[] m_sprites;

    public float movementCooldown = movementCooldownMax;
    public int movementDirection = +1;

    // Use this for initialization
    void Start ()
    {
        // The enum value indexes the sprite array, so m_sprites needs an entry at each used type's
        // position.
        GetComponent<SpriteRenderer>().sprite = m_sprites[(int)m_type];
    }
	
	// Update is called once per frame
	void Update ()
    {
        movementCooldown -= Time.deltaTime;

        if (movementCooldown <= 0)
        {
            // Adding the period back keeps leftover time, but a long frame still moves the shot at
            // most one unit.
            movementCooldown += movementCooldownMax;

            transform.position += new Vector3(movementDirection, 0, 0);
        }

        if (Mathf.Abs(transform.position.x) > 17.0f)
        {
            Destroy(gameObject);
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.GetComponent<Ammo>() == null)
        {    
            // Hit player?
            if (other.gameObject.name == "PLAYER_DEFAULT")
            {    
                GameObject.Find("Player").GetComponent<Player>().TakeDamage(m_type, transform.position);
            }
            // Hit enemy?
            else
            {
                other.GetComponent<Enemy>().TakeDamage(m_type, transform.position);
            }

            // Remove this object
            Destroy(gameObject);
        }
    }
}
