/*
 * When the player collides, its energy grows by PlatformAddEnergy, or is filled to Energymax if
 * FullfillEnergy is set; player.Update clamps any overflow only while touch is enabled.
 */
using UnityEngine;

public class platform : MonoBehaviour
{
    private ParticleSystem ps;

    private player player;
    public float PlatformAddEnergy = 1f;
    public bool FullfillEnergy;
    void Start()
    {
        player = GameObject.Find("player").GetComponent<player>();
    }

    void Update()
    {
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            player.Energy += PlatformAddEnergy;
            if(FullfillEnergy == true)
            {
                player.Energy = player.Energymax;
            }
        }
    }
}
