using UnityEngine;

/// <summary>
/// Button for one ability; the enum order matters because Ammo and boss form code index by its
/// integer values (Normal 0, Fire 1, Water 2, Grass 3).
/// </summary>
public class AbilityButton : MonoBehaviour
{
	public enum AbilityType
	{
		Normal,
		Fire,
		Water,
		Grass,
		Blind,
		Empower,
		Fortify,
		Cure,
		STOP,
		NONE
	};

    public AbilityType m_type;

    private Player m_player;

    // Use this for initialization
    void Start ()
    {
        // Relies on a scene object named exactly "Player" carrying the Player component.
        m_player = GameObject.Find("Player").GetComponent<Player>();
	}
	
	// Update is called once per frame
	void Update ()
    {
        // IsUnlocked always returns true, so the lock child is always hidden and the collider is
        // never disabled here.
        if (m_player.IsUnlocked(m_type))
        {
            // Disable the lock on the button
            transform.GetChild(0).gameObject.SetActive(false);
        }
        else
        {
            // Disable button
            GetComponent<BoxCollider2D>().enabled = false;
        }

        // Update improvement level display
        transform.GetChild(1).GetComponent<ImprovementLevel>().SetImprovementLevel(m_player.GetAbilityLevel(m_type));

        // Change color after use
        if (m_type != AbilityType.STOP && m_player.m_abilityCooldown > 0)
        {
            // STOP stays fully opaque because it ignores the shared ability cooldown.
            GetComponent <SpriteRenderer>().color = new Color(1, 1, 1, 0.3f);
        }
        else
        {
            GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
        }

        // Allow space-key press on the stop button
        if (m_type == AbilityType.STOP && Input.GetKeyDown(KeyCode.Space))
        {
            ProcessClick();
        }
    }

    /// <summary>
    /// STOP fires regardless of cooldown; every other ability needs the cooldown to have run out.
    /// </summary>
    public void ProcessClick()
    {
        // Player shoot
        if (m_type == AbilityType.STOP || m_player.m_abilityCooldown <= 0)
        {
            m_player.Shoot(m_type);
        }
    }

    // Player shoot
    void OnMouseDown()
    {
        // Touch input sets this false so a touch does not also fire through the mouse path.
        if (!m_player.m_mouseEnabledForIngameAbilities)
        {
            return;
        }

        ProcessClick();
    }
}
