using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
// ReSharper disable Unity.InefficientPropertyAccess

public class Hp : MonoBehaviour
{
    private double n;
    private double n1;

    public player player;
    public Text textHP;
    public Text score;
    public Text textEnergy;
    public Text hit;
    public Image imageHP;
    public Image imageHPLose;
    public Image imageEnergy;
    private float lose;
    private float a;
    private float b;
    private float c;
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
            player.killing = false;
            killthistime = true;
            hit.text = "1 Hit";
            if (player.hit>1)
            {
                hit.text = player.hit + " Hits";
            }
            player.score += Mathf.Min(40 + 5 * (int)player.hit, 120);
            a= player.hit<10?player.hit<5?0.5f:player.hit/10:1;
            b = player.hit < 10?player.hit < 5?1-player.hit/10:0.5f:-1f+player.hit/10;
            c = player.hit>15?0.5f:Mathf.Min(1.5f-player.hit/10,1);
            hit.color = new Color(a,b,c);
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
            player.hp -= 1.1f / (0.1f + Time.timeScale);
        }
        n = 100f * player.hp / player.hpmax;
        if (n < 0f)
        {
            n = 0f;
        }
        if (n > 100f)
        {
            n = 100f;
        }

        GetComponent<Image>().fillAmount = (float)n / 100f;
        
        lose = (float)(lose * 0.98f + (n/100)*0.02f)-0.001f;
        if (lose < n/100)
        {
            lose = (float) (n / 100);
        }
        imageHPLose.fillAmount = (float)lose;

        n1 = 100f * player.Energy / player.Energymax;
        if (n1 < 0f)
        {
            n1 = 0f;
        }
        imageEnergy.fillAmount = (float)n1 / 100f;

        textHP.text = ((int)n).ToString() + " %";
        
        a = Mathf.Min((float)(1.5-n*0.75/50),0.75f);
        b = Mathf.Min((float)(n*0.75/50),0.75f);
        imageHP.color = new Color(a,b,0f);

        textEnergy.text = ((int)player.Energy) + " / " + player.Energymax;
        score.text = " 分数： " + player.score;
    }
}
