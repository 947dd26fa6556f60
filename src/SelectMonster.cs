/*
 * Shows a monster choice on the path screen and, when clicked, records that monster type on the
 * player and loads the dungeon.
 */
using UnityEngine;

public class SelectMonster : MonoBehaviour
{
    public Sprite[] m_monsterSprites;
    public Player.MonsterType m_monsterType = Player.MonsterType.NONE;

	// Use this for initialization
	void Start ()
    {
        if (m_monsterType == Player.MonsterType.NONE)
        {
            // Integer Random.Range excludes 4, so an unset slot becomes Fire, Water or Grass.
            m_monsterType = (Player.MonsterType)Random.Range(1, 4);
        }
	}
	
	// Update is called once per frame
	void Update ()
    {
        if (m_monsterType != Player.MonsterType.NONE)
        {
            GetComponent<SpriteRenderer>().sprite = m_monsterSprites[(int)m_monsterType];
        }
	}

    void OnMouseDown()
    {
        GameObject.Find("Player").GetComponent<Player>().m_chosenMonster = m_monsterType;
        Application.LoadLevel("Dungeon");
    }
}
