/*
 * Spawns and plays a new instance of the particle prefab at this object's position on every
 * physics step.
 */
using UnityEngine;

public class GeneralPartical : MonoBehaviour
{
    public GameObject Particle;

    private void FixedUpdate()
    {
        
        Instantiate(Particle, new Vector3(transform.position.x, transform.position.y, 0),Quaternion.identity).gameObject.GetComponent<ParticleSystem>().Play();
    
    }
}
