using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Faces the player, loses one HP and shrinks on each player or bullet collision outside a brief
/// invulnerability window. On death it can set win or custom PlayerPrefs values, load a scene,
/// reward the player and burst particles. An optional bar shows current HP plus a lagging loss
/// trail.
/// </summary>
public class enermyRed : MonoBehaviour
{
    public int HP=1;
    public float AddHp_collision=200f;
    public float AddHp_Die=500 ;
    private ParticleSystem ps;
    [Header("视线是否跟随玩家")]
    public bool seePlayer = true;
    public GameObject Particle;
    public GameObject Particle2;
    private int maxHP;
    private double angle;
    /// <summary>
    /// Scale multiplier per hit; with 0.8, two hits leave 0.64 of the original size.
    /// </summary>
    public double shrink = 0.8;
    private player player;
    public bool addEnergy = true;
    [Header("无限距离视线跟随玩家")]
    public bool seePlayerInfinity;
    [Header("敌人死亡加载的场景名称")]
    public bool DeathTrigerLoadPlace1;
    public string DeathTrigerLoadPlace;
    [Header("敌人死亡改变的变量")]
    public bool DeathTrigerChangeValue1;
    public string DeathTrigerChangeValue;
    public int value;
    [Header("敌人死亡触发胜利")]
    public bool DeathTrigerWin;
    [Header("显示敌人血条")]
    public bool showHP;
    public GameObject all;
    public Image imageHP;
    public Image imageHPLose;
    private float lose;
    public float 角度修正;
    public double 无敌时间=0.3;
    /// <summary>
    /// Remaining invulnerability in seconds at 60 frames; Update lowers it by timeScale/60, so the
    /// default 0.3 lasts 18 frames.
    /// </summary>
    private double wudiTime = 0;
    public bool 禁止旋转;
    // Start is called before the first frame update
    void Start()
    {lose = 1f;
        maxHP = HP;
        player = GameObject.Find("player").GetComponent<player>();
    }

    // Update is called once per frame
    void Update()
    {
        if (wudiTime > 0)
        {
            wudiTime -= Time.timeScale/60;
        }
        if (seePlayerInfinity == true)
        {
            angle = 角度修正+(Math.Atan2(player.transform.position.y - transform.position.y,
                player.transform.position.x - transform.position.x) * 180 /  3.1415);
                // Both facing paths add a +30 degree offset on top of 角度修正.
                transform.rotation = Quaternion.Euler(0, 0, (float)angle+30);
        }
        if (showHP == true)
        {
            float HPwidth = 1f*HP / (1f*maxHP);
            imageHP.fillAmount = HPwidth;
            // The trail eases 1% per frame toward the bar and drifts down 0.0006 more; going from
            // 4 to 3 of 4 HP it moves from 1 to 0.9969, and it is clamped between the bar and 1.
            lose = lose * 0.99f + HPwidth * 0.01f - 0.0006f;
            if (HPwidth == 0)
            {
                lose = 0f;
            }
            if (lose < HPwidth)
            {
                lose = HPwidth;
            }
            if (lose > 1f)
            {
                lose = 1f;
            }
            imageHPLose.fillAmount = lose;
        }
    }
    private void OnTriggerStay2D(Collider2D collision)
    {
        // Fires for any collider staying in the trigger, not only the player.
        if (seePlayer == true && 禁止旋转==false)
        {
            angle = 角度修正+(Math.Atan2(player.transform.position.y - transform.position.y,
                player.transform.position.x - transform.position.x) * 180 /  3.1415);
                transform.rotation = Quaternion.Euler(0, 0, (float)angle+30);
        }
    }
    private void OnCollisionEnter2D(Collision2D other)
    {
        // Hits during invulnerability are ignored entirely, including the player's stat changes.
        if(wudiTime<=0)
        {
            if(other.gameObject.tag == "Player" || other.gameObject.tag == "Bullet")
            {
                wudiTime=无敌时间;
                HP-=1;
                transform.localScale = new Vector3((float)(transform.localScale.x*shrink),(float)(transform.localScale.y*shrink),1);
                player.hit ++;
                player.hp += AddHp_collision;
                player.killing = true;
                // Death is checked only at exactly 0, right after the decrement.
                if (HP == 0)
                {
                    if(showHP==true)
                    {
                        imageHP.fillAmount = 0;
                        imageHPLose.fillAmount = 0;
                    }
                    if(DeathTrigerWin == true)
                    {
                        PlayerPrefs.SetInt("Win", 1);
                    }
                    if(DeathTrigerChangeValue1 == true)
                    {
                        PlayerPrefs.SetInt(DeathTrigerChangeValue, value);
                    }
                    if(DeathTrigerLoadPlace1 == true)
                    {
                        // Passes the configured scene name to LoadScene.Goto; the reward steps
                        // below still run in this call.
                        LoadScene.Goto(DeathTrigerLoadPlace);
                    }
                    player.hp += AddHp_Die;
                    if (addEnergy == true)
                    {
                        player.getEnergy = true;
                    }
                    player.kill ++;
                    // Destroy is deferred, so the particle spawns below still read this transform.
                    Destroy(this.gameObject);
                    Instantiate(Particle, new Vector3(transform.position.x, transform.position.y, 0), 
                    Quaternion.identity).gameObject.GetComponent<ParticleSystem>().Play();
                }
                // Particle2 plays on every counted hit, including the fatal one.
                Instantiate(Particle2, new Vector3(transform.position.x, transform.position.y, 0), 
                    Quaternion.identity).gameObject.GetComponent<ParticleSystem>().Play();
            }
        }
        
    }
}
