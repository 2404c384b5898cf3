/*
 * Launches the player along this object's facing when it enters the trigger, replacing its
 * velocity, and can destroy itself afterwards. The incoming speed comes from the speed.x and
 * speed.y keys that player.Update stores each frame.
 */
using UnityEngine;

public class ChangeDirection : MonoBehaviour
{
    public float minSpeed = 10;
    private Rigidbody2D playerBody;
    public float angle;
    public float Velosity;
    private float speed;
    private float x;
    private float y;

    [Header("是否耐久")]
    public bool duribility =true;

    void Update()
    {
        angle = transform.localRotation.eulerAngles.z + 90;
    }
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            // Zero means keep the player's own speed, floored at minSpeed: stored (3,4) gives 5,
            // which the default minSpeed raises to 10.
            if (Velosity == 0)
            {
                y = PlayerPrefs.GetFloat("speed.y");
                x = PlayerPrefs.GetFloat("speed.x");
                speed = Mathf.Sqrt(y * y + x * x);
                speed = Mathf.Max(minSpeed, speed);
            }
            else
            {
                speed = Velosity;
            }
            playerBody = GameObject.Find("player").GetComponent<Rigidbody2D>();
            playerBody.velocity = new Vector3(speed * Mathf.Cos((float)(angle * 3.1416 / 180.0)), speed * Mathf.Sin((float)(angle * 3.1416 / 180.0)), 0);
            if (duribility == false) { Destroy(gameObject); }
        }
    }
}
