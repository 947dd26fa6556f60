using UnityEngine;

/// <summary>
/// Keeps 16 units of width visible on portrait screens by growing the vertical size.
/// </summary>
public class CameraSizeFix : MonoBehaviour
{
	// Use this for initialization
	void Start ()
    {
        // Tiny horizontal nudge applied once at start.
        transform.position += new Vector3(-0.001f, 0, 0);

        // This condition is true on portrait screens
        if (Screen.height > Screen.width)
        {
            // Integer division: 16 * 1920 / 1080 gives 28 for a 1080x1920 screen, not 28.44.
            GetComponent<Camera>().orthographicSize = 16 * Screen.height/Screen.width;
        }
        else
        {
            GetComponent<Camera>().orthographicSize = 16;
        }
    }
	
	// Update is called once per frame
	void Update ()
    {
        // This condition is true on portrait screens
        if (Screen.height > Screen.width)
        {
            GetComponent<Camera>().orthographicSize = 16 * Screen.height/Screen.width;
        }
        else
        {
            GetComponent<Camera>().orthographicSize = 16;
        }
	}
}
