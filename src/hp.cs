/*
 * Drives the in-game HUD from a player object: combo text and score on each kill in Update, and
 * the HP, trailing-loss and energy bars with their texts in FixedUpdate. Update and player share
 * the killing flag and the hit count, and Start shows the stored MaxScore.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
// ReSharper disable Unity.InefficientPropertyAccess

public class Hp : MonoBehaviour
{
    private double hpPercent;
    private double energyPercent;

    public player player;
    public Text textHP;
    public Text score;
    public Text textEnergy;
    public Text hit;
    public Image imageHP;
    public Image imageHPLose;
    public Image imageEnergy;
    private float lose;
    private float red;
    private float green;
    private float blue;
    private bool killthistime; 

    // Use this for initialization
    void Start()
    {
        lose = 1;
        if (!PlayerPrefs.HasKey("MaxScore"))
        {
            PlayerPrefs.SetInt("MaxScore",0);
        }

        score.text = " 最高分数： " + PlayerPrefs.GetInt("MaxScore");
    }

    // Update is called once per frame
    void Update()
    {
        // A release clears the combo unless a kill landed since the previous release; killthistime
        // carries that across frames.
        if (Input.GetMouseButtonUp(0))
        {
            if (!killthistime)
            {
                player.hit = 0f;
                hit.text = "";
            }
            killthistime = false;
        }
        if (player.killing)
        {
            // Clearing killing consumes the event, so each kill is scored once.
            player.killing = false;
            killthistime = true;
            hit.text = "1 Hit";
            if (player.hit>1)
            {
                hit.text = player.hit + " Hits";
            }
            // Points grow by 5 per combo hit and cap at 120: hit 3 gives 55, and hit 16 or more
            // gives 120.
            player.score += Mathf.Min(40 + 5 * (int)player.hit, 120);
            red= player.hit<10?player.hit<5?0.5f:player.hit/10:1;
            green = player.hit < 10?player.hit < 5?1-player.hit/10:0.5f:-1f+player.hit/10;
            blue = player.hit>15?0.5f:Mathf.Min(1.5f-player.hit/10,1);
            hit.color = new Color(red,green,blue);
            hit.fontSize = 80+5*(int)player.hit;
            if (player.hit > 14)
            {
                hit.fontSize = 150;
            }
        }
    }
    private void FixedUpdate()
    {
        if (player.EnableTouch)
        {
            // The drain per step grows as time slows: 1.0 at timeScale 1 and 5.5 at 0.1.
            player.hp -= 1.1f / (0.1f + Time.timeScale);
        }
        hpPercent = 100f * player.hp / player.hpmax;
        if (hpPercent < 0f)
        {
            hpPercent = 0f;
        }
        if (hpPercent > 100f)
        {
            hpPercent = 100f;
        }

        GetComponent<Image>().fillAmount = (float)hpPercent / 100f;
        
        // The trailing bar moves 2% toward the HP fraction and drops 0.001 more per step, but
        // never below HP: going from 1 toward 0.5 it reaches 0.989 after one step.
        lose = (float)(lose * 0.98f + (hpPercent/100)*0.02f)-0.001f;
        if (lose < hpPercent/100)
        {
            lose = (float) (hpPercent / 100);
        }
        imageHPLose.fillAmount = lose;

        energyPercent = 100f * player.Energy / player.Energymax;
        if (energyPercent < 0f)
        {
            energyPercent = 0f;
        }
        imageEnergy.fillAmount = (float)energyPercent / 100f;

        textHP.text = ((int)hpPercent).ToString() + " %";
        
        // Gives green at 100%, yellow at 50% and red at 0%, with each channel capped at 0.75.
        red = Mathf.Min((float)(1.5-hpPercent*0.75/50),0.75f);
        green = Mathf.Min((float)(hpPercent*0.75/50),0.75f);
        imageHP.color = new Color(red,green,0f);

        textEnergy.text = ((int)player.Energy) + " / " + player.Energymax;
        score.text = " 分数： " + player.score;
    }
}
