/*
 * A hard enough collision starts a countdown and a particle burst. While part of that countdown
 * runs, the trigger pushes nearby bodies away, and the object destroys itself when the countdown
 * ends.
 */
using UnityEngine;

public class Explode : MonoBehaviour
{
    public float Strong;
    public float boomSpeed = 15f;
    public GameObject Particle;
    private bool explode;
    /// <summary>
    /// -3 means not armed; the destroy check excludes it, so an object that has not been hit is
    /// never removed.
    /// </summary>
    private float timer = -3;
    private float speed;
    public Rigidbody2D r;
    void FixedUpdate()
    {
        if(timer>0)
        {
            // Counts down by timeScale per physics step, so from 7 at normal speed the object is
            // destroyed on the seventh step; it freezes while timeScale is 0.
            timer-=Time.timeScale;
        }
        if (timer<=0 && timer>-3)
        {
            Destroy(this.gameObject);
        }
    }
    private void OnTriggerStay2D(Collider2D other)
    {
        // Push applies only while timer is in (0, 5], i.e. after the first couple of steps.
        if(timer > 0 && timer<=5)
        {
            Vector3 direction = -this.transform.position+other.transform.position;
            if(other.GetComponent<Rigidbody2D>()!=null)
            {other.GetComponent<Rigidbody2D>().AddForce(direction.normalized * Strong /Mathf.Sqrt(direction.normalized.x * direction.normalized.x+direction.normalized.y * direction.normalized.y));}

        }
    }
    private void OnCollisionEnter2D(Collision2D other)
    {
        if(other.gameObject.GetComponent<Rigidbody2D>() != null){
            float vx = other.gameObject.GetComponent<Rigidbody2D>().velocity.x - r.velocity.x;
            float vy = other.gameObject.GetComponent<Rigidbody2D>().velocity.y - r.velocity.y;
            speed = vx * vx + vy * vy;}
        else
        {
            float vx = r.velocity.x;
            float vy = r.velocity.y;
            speed = vx * vx + vy * vy;
        }
        // speed holds the squared relative speed, so boomSpeed is compared to a squared value: a
        // relative velocity of (3, 3) gives 18, above the default 15. explode limits this to one
        // burst.
        if (speed > boomSpeed&&explode==false)
        {
            timer = 7;

            Instantiate(Particle, new Vector3(transform.position.x, transform.position.y, 0), Quaternion.identity).
            gameObject.GetComponent<ParticleSystem>().Play();
            explode=true;
        }
    }
}
