using UnityEngine;

/// <summary>
/// Shows one digit; m_number must be a valid index into m_numbers.
/// </summary>
public class DisplayNumber : MonoBehaviour
{
    public Sprite[] m_numbers;
    public int m_number;

	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
        GetComponent<SpriteRenderer>().sprite = m_numbers[m_number];
	}
}
