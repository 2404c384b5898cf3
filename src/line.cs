/*
 * Drives a sprite arrow for a mouse drag: position places it, arrow turns it toward the drag
 * vector and sets its size and color from the drag length, and releasing the left button moves it
 * away to (999, 999).
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class line : MonoBehaviour
{
    private SpriteRenderer image;
    public Vector3 pl;
    private double angle;
    private double length;

    void Start()
    {
        image = GetComponent<SpriteRenderer>();
    }
    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonUp(0))
        {
            transform.position = new Vector3(999, 999, 0);
        }
    }

    public void position(Vector3 point)
    {
        transform.position = point;
    }

    public void arrow(Vector3 drag)
    {
        angle = System.Math.Atan2(drag.y, drag.x) * 180 / 3.1415;
        transform.rotation = Quaternion.Euler(0, 0, (float)angle);
        length = System.Math.Sqrt(drag.y * drag.y + drag.x * drag.x) / 3;
        // Drags under 2.1 units (length 0.7) hide the arrow, and longer ones clamp to 1.4 to 3; a
        // drag of 6 gives length 2, k 0.375 and a scale of about 0.67.
        if (length > 0.7)
        {
            if (length < 1.4)
            {
                length = 1.4;
            }
            if (length > 3)
            {
                length = 3;
            }
            float k = (float)(length-1.4f)/1.6f;
            float r = Mathf.Min(0.7f+k*0.6f,1);
            float g = Mathf.Min(1.3f-k*0.6f,1);
            image.color = new Color(r, g, 0);
            transform.localScale = new Vector3((float)length / 3, (float)length / 3, 0);
        }
        else
        {
            transform.localScale = new Vector3(0, 0, 0);
        }
    }
}
