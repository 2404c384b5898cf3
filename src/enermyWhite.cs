using UnityEngine;

public class enermyWhite : MonoBehaviour
{
    private player player;
    private ParticleSystem ps;
    public GameObject Particle;
    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.Find("player").GetComponent<player>();
    }

    // Update is called once per frame
    void Update()
    {

    }
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            Instantiate(Particle, new Vector3(transform.position.x, transform.position.y, 0), 
                    Quaternion.identity).gameObject.GetComponent<ParticleSystem>().Play();
            // Refills the player's energy to its maximum on touch, then removes this pickup.
            player.Energy = player.Energymax;
            Destroy(this.gameObject);
        }
    }

}
