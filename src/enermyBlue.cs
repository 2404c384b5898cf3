/*
 * When touched by the player or a bullet, heals the player, counts a kill and a hit, grants
 * energy, and removes itself with two particle bursts.
 */
using UnityEngine;

public class enermyBlue : MonoBehaviour
{
    public GameObject Particle;
    public GameObject Particle2;
    private player player;
    public float AddHp_Die=500 ;

    // Start is called before the first frame update
    void Start()
    {
        player=GameObject.Find("player").GetComponent<player>();
    }

    // Update is called once per frame
    void Update()
    {
      
    }
    private void OnTriggerEnter2D(Collider2D other)
    {
        if(other.gameObject.tag == "Player" || other.gameObject.tag == "Bullet")
        {
            player.killing = true;
            player.hp += AddHp_Die;
            player.kill++;
            player.hit ++;
            player.getEnergy = true;
            // Destroy takes effect at the end of the frame, so the transform read for the
            // particles below is still valid.
            GameObject.Destroy(this.gameObject);
            Instantiate(Particle, new Vector3(transform.position.x, transform.position.y, 0), Quaternion.identity).gameObject.GetComponent<ParticleSystem>().Play();
            Instantiate(Particle2, new Vector3(transform.position.x, transform.position.y, 0), Quaternion.identity).gameObject.GetComponent<ParticleSystem>().Play();
        }
    }
}
