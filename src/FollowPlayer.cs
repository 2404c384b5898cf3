/*
 * Steers this body toward a player position read from PlayerPrefs each physics step, rotating to
 * face it and pushing along that heading.
 */
using UnityEngine;

public class FollowPlayer : MonoBehaviour
{
    private double angle;
    public float Speed=1f;
    public Rigidbody2D v;
    public double f=0.99;
    private void FixedUpdate()
    {
        angle = (System.Math.Atan2(PlayerPrefs.GetFloat("player.transform.position.y") - transform.position.y,
                PlayerPrefs.GetFloat("player.transform.position.x") - transform.position.x) * 180 /  3.1415)%360;
        transform.rotation = Quaternion.Euler(0, 0, (float)angle);

        if(Speed > 0)
        {
            v.AddForce(new Vector3(Mathf.Cos((float)(angle * 3.1416 / 180)) * Speed, 
            Mathf.Sin((float)(angle * 3.1416 / 180)) * Speed, 0));
        }

        // Damps velocity by f every step; with 0.99 the body keeps 99% of its speed, which caps
        // how fast the constant push can accelerate it.
        v.velocity = new Vector3((float)(v.velocity.x * f), (float)(v.velocity.y * f), 0);
    }
}
