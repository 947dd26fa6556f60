using UnityEngine;

/// <summary>
/// Shows a level pip sprite; level n uses m_improvementLevels[n-1], and level 0 or less hides it.
/// </summary>
public class ImprovementLevel : MonoBehaviour
{
    public Sprite[] m_improvementLevels;

	// Use this for initialization
	void Start ()
    {
	}
	
	// Update is called once per frame
	void Update ()
    {
	}

    public void SetImprovementLevel(int improvementLevel)
    {
        if (improvementLevel <= 0)
        {
            // Hide piece
            GetComponent<SpriteRenderer>().enabled = false;
        }
        else
        {
            // Show the correct piece sprite
            GetComponent<SpriteRenderer>().enabled = true;
            GetComponent<SpriteRenderer>().sprite = m_improvementLevels[improvementLevel-1];
        }
    }
}
