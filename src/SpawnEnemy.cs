/*
 * Spawns one enemy at start, choosing its prefab and x position from the monster type chosen on
 * the Player object.
 */
using UnityEngine;

public class SpawnEnemy: MonoBehaviour {
    public GameObject[] enemies; 

    void Start () {
        Player.MonsterType type = GameObject.Find ("Player").GetComponent<Player>().m_chosenMonster;
        // Fire moves the spawn to x 6, Water to x 5, and other types stay at 9.
        float enemy_x = 9f;
        if (type == Player.MonsterType.Fire){
            enemy_x -= 3;
        }
        if (type == Player.MonsterType.Water){
            enemy_x -= 4;
        }
        // The enum value indexes enemies, so the array order must follow MonsterType.
        Instantiate (enemies[(int)type], new Vector3(enemy_x, 5, 0), Quaternion.identity);
    }
	
	// Update is called once per frame
	void Update () {
		
	}
}
