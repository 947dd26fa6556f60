using UnityEngine;

/// <summary>
/// Pushes the sprite behind others 0.4 s after it appears.
/// </summary>
public class ExpireAndSetToBackground : MonoBehaviour
{
    private float timeAlive = 0.0f;

	// Use this for initialization
	void Start ()
    {
	}
	
	// Update is called once per frame
	void Update ()
    {
        timeAlive += Time.deltaTime;

        if (timeAlive > 0.4f)
        {
            GetComponent<SpriteRenderer>().sortingOrder = -1;
        }
	}
}
