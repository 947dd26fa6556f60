/*
 * Routes a click on the continue prompt to the next scene based on the current scene name. When
 * the kill countdown has reached zero it sends the player to the shop, and otherwise back to path
 * selection.
 */
using UnityEngine;

public class ClickToContinue : MonoBehaviour
{
	// Use this for initialization
	void Start ()
    {
	}
	
	// Update is called once per frame
	void Update ()
    {
	}

    void OnMouseDown()
    {
        if (Application.loadedLevelName == "Lose")
        {
            // The player object survives scene loads, so it is destroyed here before the run
            // restarts from Start.
            Destroy(GameObject.Find("Player"));
            Application.LoadLevel("Start");
        }
        else if (Application.loadedLevelName == "Title")
        {
            Application.LoadLevel("SelectPath");
        }
        else if (Application.loadedLevelName == "Credits")
        {
            Application.LoadLevel("SelectPath");
        }
        else if (Application.loadedLevelName == "KilledBoss")
        {
            Application.LoadLevel("Credits");
        }
        else if (GameObject.Find("Player").GetComponent<Player>().m_monstersUntilShop == 0)
        {
            Application.LoadLevel("Shop");
        }
        else
        {
            Application.LoadLevel("SelectPath");
        }
    }
}
