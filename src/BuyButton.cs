/*
 * Buys one level of the ability chosen in the shop, charges the player, and shows this button only
 * while the player can afford that ability's next level. Start restores health and turns on one of
 * three decor sets by kill count. SelectShopAbilityButton calls SetSelected to choose what is
 * bought, and each purchase calls it again to recheck affordability at the new price.
 */
using UnityEngine;

public class BuyButton : MonoBehaviour
{
    public AbilityButton.AbilityType m_selectedAbility = AbilityButton.AbilityType.NONE;

    private Player m_player;

	// Use this for initialization
	void Start ()
    {
        m_player = GameObject.Find("Player").GetComponent<Player>();
        m_player.RestoreHealth();

        // 0 phases
        if (m_player.m_monstersKilled <= 6)
        {
            // This branch covers up to 6 kills; the branches below cover 7 to 14 kills and 15 or
            // more.
            GameObject.Find("SHOP_CURTAINS1").GetComponent<SpriteRenderer>().enabled = true;
            GameObject.Find("SHOP_SHOPKEEPERDRESS1").GetComponent<SpriteRenderer>().enabled = true;
        }
        // 1 phases
        else if (m_player.m_monstersKilled <= 14)
        {
            GameObject.Find("SHOP_CURTAINS2").GetComponent<SpriteRenderer>().enabled = true;
            GameObject.Find("SHOP_SHOPKEEPERDRESS2").GetComponent<SpriteRenderer>().enabled = true;
        }
        // 2 phases
        else
        {
            GameObject.Find("SHOP_CURTAINS3").GetComponent<SpriteRenderer>().enabled = true;
            GameObject.Find("SHOP_SHOPKEEPERDRESS3").GetComponent<SpriteRenderer>().enabled = true;
        }
    }
	
	// Update is called once per frame
	void Update ()
    {
	}

    void OnMouseDown()
    {
        // The price comes from the level before the increment: buying at level 1 costs 20, the
        // level becomes 2, and the next price checked is 30.
        m_player.m_money -= m_player.GetPrice(m_selectedAbility);

        if (m_player.m_abilityLevels.ContainsKey(m_selectedAbility))
        {
            m_player.m_abilityLevels[m_selectedAbility]++;
        }
        else
        {
            m_player.m_abilityLevels[m_selectedAbility] = 1;
        }

        // Rechecking right after the purchase hides the button at once if the remaining money no
        // longer covers the higher price.
        SetSelected(m_selectedAbility);
    }

    public void SetSelected(AbilityButton.AbilityType type)
    {
        m_selectedAbility = type;

        if (m_player.m_money >= m_player.GetPrice(type))
        {
            EnableButton();
        }
        else
        {
            DisableButton();
        }
    }

    void EnableButton()
    {
        GetComponent<SpriteRenderer>().enabled = true;
        GetComponent<BoxCollider2D>().enabled = true;
    }

    void DisableButton()
    {
        GetComponent<SpriteRenderer>().enabled = false;
        GetComponent<BoxCollider2D>().enabled = false;
    }
}
