/*
 * Drives the player body each frame: it applies hp changes posted under the player.hp key,
 * publishes position and velocity to PlayerPrefs, and turns a mouse drag into a launch. Holding
 * the button slows time and aims the line; releasing spends one energy to set a velocity from the
 * drag, kept between 7 and Vmax. Energy regenerates while the button is up, and a last check cuts
 * speeds above 自由速度倍率 times Vmax. Stats come from the saved ID unless UseFollowingNum keeps the
 * inspector values.
 */
using UnityEngine;
using UnityEngine.UI;
public class player : MonoBehaviour
{
    public camera camera;
    public line line;
    public GameObject ParticleDie;
    public GameObject ParticleRelease;
    [Header("自定义玩家参数")]
    public bool UseFollowingNum;

    public bool EnableTouch = true;
    public bool EnableCamera = true;

    public int hpmax;
    public int Vmax = 30;
    public int Energymax;

    public float 自由速度倍率 = 2;

    public float hp;
    public int score;
    public float hit;
    public float speed = 2.5f;

    public bool killing = false;
    public int kill = 0;

    public bool CankillplusEnergy = true;
    public bool CanEnergyHeal = true;
    public float EnergyHealingSpeed = 1;
    public bool getEnergy;

    [Header("-------------")]
    public int ID = 2;


    public float Energy;

    [Header("-------------")]
    public Image redPicture;
    private float damageTime;

    [Header("-------------")]
    public Rigidbody2D v;
    Vector3 mouse;
    Vector3 begin;
    private double currentSpeed;
    private bool dying;
    double pitch;
    // Use this for initialization
    void Start()
    {
        Time.timeScale = 1;

        v = GetComponent<Rigidbody2D>();

        // The preset table covers IDs 1 to 5; any other ID keeps the inspector stats, but Vmax is
        // still scaled by 0.8, so 30 becomes 24.
        if (UseFollowingNum == false)
        {
            ID = PlayerPrefs.GetInt("ID");
            if (ID == 1)//热量
            {
                hpmax = 300;
                Energymax = 5;
                Vmax = 30;

            }
            if (ID == 2)//肉盾
            {
                hpmax = 500;
                Energymax = 2;
                Vmax = 25;

            }
            if(ID == 3)//动能
            {
                hpmax = 300;
                Energymax = 3;
                Vmax = 40;

            }
            if (ID == 4)//重量
            {
                hpmax = 230;
                Energymax = 9;
                Vmax = 20;

            }
            if (ID == 5)//射击
            {
                hpmax = 400;
                Energymax = 3;
                Vmax = 15;
            }
            Vmax = (int)(Vmax * 0.8f);
        }
        // newID is what replay and the release particles read to pick their colour.
        PlayerPrefs.SetInt("newID", ID);
        hp = hpmax;
        Energy = Energymax;
    }
    // Update is called once per frame
    void Update()
    {
        // damageTime counts frames down; from 20 to 0 the red overlay alpha is 0.03*(15-|t-15|),
        // rising from 0.3 to a peak of 0.45 at 15 and reaching 0 at 0.
        damageTime--;
        if (damageTime >= 0)
        {
            redPicture.color = new Color(redPicture.color.r, redPicture.color.g, redPicture.color.b, Mathf.Max(0f, 0.03f * (15 - Mathf.Abs(damageTime - 15))));
        }
        // A negative value applies at most once per 20-frame window and is dropped while the
        // window is open, but healing is added every frame. Setting damageTime to 0 when hp goes
        // below zero lets the next hit land at once.
        if (PlayerPrefs.GetFloat("player.hp") < 0)
        {
            if (damageTime < 0)
            {
                hp += PlayerPrefs.GetFloat("player.hp");
                damageTime = 20;
            }
            if (hp < 0)
            {
                damageTime = 0;
            }
        }
        else
        {
            hp += PlayerPrefs.GetFloat("player.hp");
        }

        // Zeroing the key makes each posted change apply once; the position and speed keys feed
        // other scripts such as ChangeDirection.
        PlayerPrefs.SetFloat("player.hp", 0);
        PlayerPrefs.SetFloat("player.transform.position.y", transform.position.y);
        PlayerPrefs.SetFloat("player.transform.position.x", transform.position.x);
        PlayerPrefs.SetFloat("speed.y", v.velocity.y);
        PlayerPrefs.SetFloat("speed.x", v.velocity.x);

        // dying is set further down, so the death effects run on the frame after hp reaches 0, and
        // deactivating the object stops later Updates.
        if (dying)
        {
            line.SendMessage("position", new Vector3(1000, 1000, 1000));
            PlayerPrefs.SetFloat("pitch", 1);
            gameObject.SetActive(false);
            GameObject particle = Instantiate(ParticleDie, new Vector3(transform.position.x, transform.position.y, 0), Quaternion.identity);
            particle.gameObject.GetComponent<ParticleSystem>().Play();

        }
        //死亡
        if (hp <= 0)
        {
            dying = true;
        }
        if (hp > hpmax)
        {
            hp = hpmax;
        }
        //速度计算    
        currentSpeed = System.Math.Sqrt(v.velocity.y * v.velocity.y + v.velocity.x * v.velocity.x);
        // When EnableTouch is false, as LevelMode sets on death or victory, energy, aiming and
        // launching are skipped, but the speed cap and camera update below still run.
        if (EnableTouch == true)
        {
            if (getEnergy && CankillplusEnergy)
            {
                Energy++;
                getEnergy = false;
            }
            if (Input.GetMouseButton(0) == false && CanEnergyHeal)
            {
                // Regen per frame is max(20 - speed, 10) * EnergyHealingSpeed / 12000: standing
                // still gives 20/12000, and any speed of 10 or more gives 10/12000.
                Energy += Mathf.Max((float)(20 - currentSpeed), 10) * EnergyHealingSpeed / 12000f;
                if (ID == 3)
                {
                    Energy += (float)(currentSpeed + 10) / 12000f;
                }
            }
            if (Energy > Energymax)
            {
                Energy = Energymax;
            }
            //按下鼠标开始位置
            if (Energy >= 1)
            {
                if (Input.GetMouseButtonDown(0))
                {
                    begin = Input.mousePosition;
                }

                //发射线特效
                if (Input.GetMouseButton(0))
                {
                    Time.timeScale = 0.2f;
                    if (ID == 5) { Time.timeScale = 0f; }
                    mouse = Input.mousePosition;
                    if (dying == false)
                    {
                        line.SendMessage("position", transform.position);
                    }
                    line.SendMessage("arrow", (mouse - begin) / 35.0f);
                }
            }
            else
            {
                // Below one energy, ID 2 trades 3 hp per frame for an extra 0.012 energy.
                if (ID == 2)
                {
                    hp -= 3;
                    Energy += 0.012f;
                }
            }
            //鼠标抬起 
            if (Input.GetMouseButtonUp(0))
            {
                Time.timeScale = 1;
                if (Energy >= 1)
                {
                    Vector3 v0 = v.velocity;
                    // Launch velocity is drag * speed / 35; a 140-pixel drag with speed 2.5 gives
                    // 10.
                    v.velocity = (mouse - begin) * speed / 35.0f;
                    currentSpeed = System.Math.Sqrt(v.velocity.y * v.velocity.y + v.velocity.x * v.velocity.x);
                    // A launch of speed 3 or less is cancelled: the old velocity comes back and no
                    // energy is spent. A speed between 3 and 7 is scaled up to 7 in the same
                    // direction.
                    if (currentSpeed <= 3)
                    {
                        //防止太小
                        v.velocity = v0;
                    }
                    else
                    {
                        if (currentSpeed < 7 && currentSpeed > 3)
                        {
                            v.velocity = new Vector3((float)(v.velocity.x * 7f / currentSpeed), (float)(v.velocity.y * 7f / currentSpeed), 0);
                        }


                        {
                            GameObject particle = Instantiate(ParticleRelease, new Vector3(transform.position.x, transform.position.y, -2), Quaternion.identity);
                            // The particle is turned 180 degrees, so it points opposite the launch
                            // direction.
                            float rotation = 180 + (float)(System.Math.Atan2(v.velocity.y, v.velocity.x) * 180 / 3.1415);
                            particle.transform.rotation = Quaternion.Euler(0, 0, rotation);
                            if (PlayerPrefs.GetInt("newID") <= 1)
                            { particle.gameObject.GetComponent<ParticleSystem>().startColor = new Color(1f, 0.9f, 0.4f); }
                            if (PlayerPrefs.GetInt("newID") == 2)
                            { particle.gameObject.GetComponent<ParticleSystem>().startColor = new Color(0.3f, 0.3f, 0.3f); }
                            if (PlayerPrefs.GetInt("newID") == 3)
                            { particle.gameObject.GetComponent<ParticleSystem>().startColor = new Color(1f, 0.9f, 0.74f); }
                            if (PlayerPrefs.GetInt("newID") == 4)
                            { particle.gameObject.GetComponent<ParticleSystem>().startColor = new Color(0.9f, 0.77f, 0.98f); }
                            if (PlayerPrefs.GetInt("newID") == 5)
                            { particle.gameObject.GetComponent<ParticleSystem>().startColor = new Color(0.56f, 0.72f, 0.07f); }
                            particle.gameObject.GetComponent<ParticleSystem>().Play();
                            Energy--;
                        }

                    }

                }
                // The Vmax cap runs on every release and keeps the direction; 40 with Vmax 24
                // becomes 24.
                currentSpeed = System.Math.Sqrt(v.velocity.y * v.velocity.y + v.velocity.x * v.velocity.x);
                //最大速度
                if (currentSpeed > Vmax)
                {
                    v.velocity = new Vector3((float)(v.velocity.x * Vmax / currentSpeed), (float)(v.velocity.y * Vmax / currentSpeed), 0);
                }
            }
        }


        //非人为超速归正
        currentSpeed = System.Math.Sqrt(v.velocity.y * v.velocity.y + v.velocity.x * v.velocity.x);
        // Speed from other sources may reach 自由速度倍率*Vmax, which is 48 for Vmax 24; above that it
        // is cut back to Vmax, not to that limit.
        if (currentSpeed > 自由速度倍率 * Vmax)
        {
            v.velocity = new Vector3((float)(v.velocity.x * Vmax / currentSpeed), (float)(v.velocity.y * Vmax / currentSpeed), 0);
        }

        camera.SendMessage("Open", new Vector3(transform.position.x, transform.position.y, -10));
        // ID 4's scale grows with energy as 0.25*(0.8+Energy/9): 0.2 at zero and 0.45 at its
        // maximum of 9.
        if (ID == 4) { transform.localScale = new Vector3((float)(0.25 * (0.8 + Energy / 9f)), (float)(0.25 * (0.8 + Energy / 9f)), 1);} 
    }
}
