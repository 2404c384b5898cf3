/*
 * Ends an endless run: once the player's hp drops to zero, it waits DeathTime frames. It then
 * shows the death canvas, awards coins and stores a new best score in PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;

public class InfinityMode : MonoBehaviour
{
    public AudioSource bgm;
    public int DeathTime=120;
    private int coin;
    public player player;
    public Canvas CanvasDie;

    public Text textscore;
    public Text textcoin;
    public Text textnew;
    public Text textscoreWhenPlay;

    private bool die;

    // Start is called before the first frame update
    void Start()
    {
        bgm.Play();
        textscoreWhenPlay.text = "最高分数："+ PlayerPrefs.GetInt("MaxScore");
    }

    // Update is called once per frame
    void Update()
    {
        if(player.hp <= 0)
        {
            die=true;
        }
        if(die==true)
        {
            DeathTime--;
        }
        // DeathTime keeps decreasing past zero, so this block runs only on the single frame when
        // it equals 0.
        if(DeathTime == 0)
        {
            player.EnableTouch = false;
            CanvasDie.gameObject.SetActive(true);
            // Integer division gives tiered bonuses: score 20000 yields 200 + 10*6 + 30*2 + 100*1
            // = 420 coins.
            coin = player.score/100+10*(player.score/3000)+30*(player.score/10000)+100*(player.score/20000);

            textcoin.text="金币+"+coin;

            textscore.text="分数："+player.score;

            if(player.score>PlayerPrefs.GetInt("MaxScore"))
            {
                textnew.text="新纪录！";
                PlayerPrefs.SetInt("MaxScore",player.score);
            }
            else
            {
                textnew.text="";
            }

            PlayerPrefs.SetInt("Coin",PlayerPrefs.GetInt("Coin") + coin);
        }
    }
}
