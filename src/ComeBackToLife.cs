/*
 * Polls the Re flag each frame; at 1 it stops the player, refills hp and energy, moves it to the
 * saved life position and clears the flag so the reset runs once.
 */
using UnityEngine;

public class ComeBackToLife : MonoBehaviour
{

    public player player;
    // Update is called once per frame
    void Update()
    {
        if (PlayerPrefs.GetFloat("Re") == 1f)
        {
            player.v.velocity = new Vector3(0, 0, 0);
            player.hp = player.hpmax;
            player.Energy = player.Energymax;
            player.transform.position = new Vector3(PlayerPrefs.GetFloat("player.life.position.x"), PlayerPrefs.GetFloat("player.life.position.y"), 0);

            PlayerPrefs.SetFloat("Re", 0);
        }
    }
}
