/*
 * Leaves the shop once the player owns at least one ability level and resets the countdown to the
 * next shop visit. From 16 kills on, it skips path selection and sends the player straight into
 * the boss fight.
 */
using UnityEngine;

public class ExitButton : MonoBehaviour
{
    private Player m_player;

	// Use this for initialization
	void Start ()
    {
        m_player = GameObject.Find("Player").GetComponent<Player>();
	}
	
	// Update is called once per frame
	void Update ()
    {
        // The button stays hidden and unclickable until something is bought.
        if (m_player.m_abilityLevels.Count > 0)
        {
            GetComponent<SpriteRenderer>().enabled = true;
            GetComponent<BoxCollider2D>().enabled = true;
        }
        else
        {
            GetComponent<SpriteRenderer>().enabled = false;
            GetComponent<BoxCollider2D>().enabled = false;
        }
	}

    void OnMouseDown()
    {
        m_player.m_monstersUntilShop = m_player.m_monstersUntilShopNext;

        if (m_player.m_monstersKilled >= 16)
        {
            m_player.m_chosenMonster = Player.MonsterType.Boss;
            Application.LoadLevel("Dungeon");
        }
        else
        {
            Application.LoadLevel("SelectPath");
        }
    }
}
