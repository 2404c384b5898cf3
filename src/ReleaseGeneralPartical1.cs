/*
 * Spawns and plays a copy of Particle at this object's x and y, with z set to 0, each time the
 * left mouse button is released.
 */
using UnityEngine;

public class ReleaseGeneralPartical1 : MonoBehaviour
{
    public GameObject Particle;
	
	// Update is called once per frame
	void Update () {
        if (Input.GetMouseButtonUp(0))
        {
            
            Instantiate(Particle,new Vector3(transform.position.x,transform.position.y,0),Quaternion.identity).gameObject.GetComponent<ParticleSystem>().Play();
            
        }
	}
}
