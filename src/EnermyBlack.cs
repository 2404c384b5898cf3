/*
 * Pulls every rigidbody that stays inside this object's trigger toward this object on each physics
 * contact step.
 */
using UnityEngine;

public class EnermyBlack : MonoBehaviour
{
    public float speed;
    void Update()
    {
        
    }

    private void OnTriggerStay2D(Collider2D other)
    {
        Vector3 dposition = this.transform.position-other.transform.position;
        // The vector is normalized, so both divisors equal 1 and the applied force is speed along
        // the direction, the same at any distance.
        if (other.GetComponent<Rigidbody2D>() != null)
            other.GetComponent<Rigidbody2D>().AddForce(
                dposition.normalized* this.speed 
                / (dposition.normalized.x* dposition.normalized.x + dposition.normalized.y* dposition.normalized.y)
                / Mathf.Sqrt(dposition.normalized.x * dposition.normalized.x + dposition.normalized.y * dposition.normalized.y));
        
    }
}
