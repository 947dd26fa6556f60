/*
 * Drives one ability slot in the shop: it shows the owned level and a pulsing price tag whose
 * digits turn red when the player cannot pay. On click it makes this ability the BuyButton's
 * selection. It expects its children in order: price tag (with tens and ones digits), lock, then
 * level display.
 */
using UnityEngine;

public class SelectShopAbilityButton : MonoBehaviour
{
    public AbilityButton.AbilityType m_type;
    private Player m_player;

	// Use this for initialization
	void Start ()
    {
        m_player = GameObject.Find("Player").GetComponent<Player>();
	}
	
	// Update is called once per frame
	void Update ()
    {
        if (m_player.IsUnlocked(m_type))
        {
            // Disable the lock on the button
            transform.GetChild(1).gameObject.SetActive(false);
        }
        else
        {
            // Disable button
            GetComponent<BoxCollider2D>().enabled = false;
        }

        // Update improvement level display
        transform.GetChild(2).GetComponent<ImprovementLevel>().SetImprovementLevel(m_player.GetAbilityLevel(m_type));

        // Fade the price tag, digits red if unaffordable
        int price = m_player.GetPrice(m_type);
        bool canAfford = m_player.m_money >= price;

        // The alpha swings between -0.8 and 3.2, with a period of about 1.57 s.
        float fade = Mathf.Sin(Time.timeSinceLevelLoad * 4) * 2 + 1.2f;
        var whiteFade = new Color(1f, 1f, 1f, fade);
        var redFade = new Color(1f, 0.3f, 0.3f, fade);
        var greyFade = new Color(0.3f, 0.3f, 0.3f, fade);
        Color priceFade = canAfford ? greyFade : redFade;

        // Only the digit colors depend on affordability; the tag itself pulses in white.
        transform.GetChild(0).GetComponent<SpriteRenderer>().renderer.material.color = whiteFade;
        transform.GetChild(0).GetChild(0).GetComponent<SpriteRenderer>().renderer.material.color = priceFade;
        transform.GetChild(0).GetChild(1).GetComponent<SpriteRenderer>().renderer.material.color = priceFade;

        if (price >= 10)
        {
            transform.GetChild(0).GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
            // Prices from GetPrice run from 10 to 99; for example, 30 shows 3 and 0.
            transform.GetChild(0).GetChild(0).GetComponent<DisplayNumber>().m_number = price / 10;
        }
        else
        {
            transform.GetChild(0).GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
        }

        transform.GetChild(0).GetChild(1).GetComponent<DisplayNumber>().m_number = price % 10;
	}

    void OnMouseDown()
    {
        BuyButton buyButton = GameObject.Find("BuyButton").GetComponent<BuyButton>();
        // BuyButton then shows itself only if this ability's current price is affordable.
        buyButton.SetSelected(m_type);
    }
}
