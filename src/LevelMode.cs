/*
 * Runs one level's flow each frame: it slides the title banner in and out, merges kills reported
 * through PlayerPrefs into the player, and decides death or victory. Death counts down DeathTime
 * frames, then shows the death canvas and freezes time. Victory slows time and fades the music,
 * and after VictoryTime frames it pays coins, saves stars and shows the win canvas. WinStar is
 * reset to 1 at Start and after a win, and the in-game stars follow its value.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class LevelMode : MonoBehaviour
{
    public string LevelName;
    public GameObject NameOb;
    public Text NameText;
    [Header("基本信息")]
    public bool CantDie;
    public AudioSource bgm;
    public player player;
    public Canvas CanvasDie;

    public Canvas CanvasWin;

    public Text TargetText;
    public Text FirstWinText;
    public int AwardCoin;
    [Header("条件1")]
    public int TargetKill;
    [Header("条件2：“Win”值要为1")]
    public bool winOf1;
    

    public bool die;
    public bool victory;
    public int DeathTime = 60;
    public int VictoryTime = 60;

    [Header("音效")]
    public AudioSource Victory;

    double time;
    double y;

    [Header("最后星星")]
    public GameObject Star2;
    [Header("最后星星")]
    public GameObject Star3;
    [Header("游戏中星星")]
    public GameObject Star12;
    [Header("游戏中星星")]
    public GameObject Star13;

    Scene scene;
    // Use this for initialization
    void Start()
    {
        // The literal 无 turns the title banner off: its text is not set and Update does not move
        // it.
        if (LevelName != "无")
        {
            NameText.text = LevelName;              
        }
        y = NameOb.transform.position.y;
        scene = SceneManager.GetActiveScene();
        PlayerPrefs.SetInt("WinStar", 1);

    }
    public void GoToMainMenu()
    {
        // The time scale is reset because win and death leave it at 0, and Time.timeScale keeps
        // its value across scene loads.
        Time.timeScale = 1;
        SceneManager.LoadScene("GameStart");
    }
    public void GoToLevelChoose()
    {
        PlayerPrefs.SetInt("ChooseWorld", PlayerPrefs.GetInt("WorldID"));
        PlayerPrefs.SetInt("WorldID", 0);

        Time.timeScale = 1;
        SceneManager.LoadScene("GameStart");
    }
    public void ReTry()
    {
        Debug.Log("1");
        Time.timeScale = 1;
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }
    // Update is called once per frame

    void Update()
    {
        // Time grows by a fixed 1/60 per frame, not by real time: for the first 0.5 units (about
        // 30 frames) the banner drops 20/3 per frame, then it holds, and from 3 on it rises 12.5/3
        // per frame with no end.
        time += 1 / 60.0;
        if (time <= 0.5)
        {
            y -= 20.0 / 3.0;
        }

        if (time >= 3)
        {
            y += 12.5 / 3.0;
        }
        if (LevelName != "无")
        {
            NameOb.transform.position = new Vector3(NameOb.transform.position.x, (float)y, NameOb.transform.position.z);
        }
   
        if (PlayerPrefs.GetInt("WinStar") > 1)
        {
            Star12.gameObject.SetActive(true);
        }
        if (PlayerPrefs.GetInt("WinStar") > 2)
        {
            Star13.gameObject.SetActive(true);
        }
        // Kills posted under the kill key are added to player.kill and the key is cleared, so each
        // kill counts once.
        if (PlayerPrefs.GetInt("kill") >= 1)
        {
            player.kill += PlayerPrefs.GetInt("kill");
            PlayerPrefs.SetInt("kill", 0);

        }
        if (TargetKill < 400 && TargetKill > 0 && winOf1 == false)
        {
            TargetText.text = "目标：击败 " + player.kill + "/" + TargetKill + " 个敌人。";
        }
        // Death starts at hp 1 or below, not only at 0, and is ignored once victory is set or when
        // CantDie is on.
        if (player.hp <= 1 && victory == false && CantDie == false)
        {
            die = true;
        }
        if (die)
        {
            DeathTime--;
        }
        if (DeathTime <= 0)
        {
            player.EnableTouch = false;
            CanvasDie.gameObject.SetActive(true);
            Time.timeScale = 0;
        }
        if (winOf1)
        {
            if(PlayerPrefs.GetInt("Win") == 1)
            {
                if (victory == false)
                {
                    PlayerPrefs.SetInt("Win", 0);
                    victory = true;
                    Time.timeScale = 0.1f;
                    player.EnableTouch = false;
                }
            }
        }
        // Kill victory is checked apart from winOf1; a TargetKill of 0 or less is met at once,
        // since kill starts at 0.
        if (player.kill >= TargetKill)
        {
            if (victory == false)
            {
                victory = true;
                Time.timeScale = 0.1f;
                player.EnableTouch = false;
            }
        }
        
        
        if (victory)
        {
            VictoryTime--;
            // Volume shrinks by 1% per frame, so after the default 60 frames it is about 55% of
            // where it started (0.99^60 ≈ 0.547).
            bgm.volume = bgm.volume * 0.99f;
        }
        // Testing for exactly -1 makes the reward block run once, because VictoryTime passes -1 on
        // a single frame and keeps falling.
        if (VictoryTime == -1)
        {
            FirstWinText.text = "你已获得该关卡全部奖励";
            Victory.Play();
            PlayerPrefs.SetInt("initialize", 2);
            // A saved result below three stars swaps the full-reward message for a hint, so the
            // first message stays only when the saved value is already 3.
            if (PlayerPrefs.HasKey(scene.name)){if(PlayerPrefs.GetInt(scene.name) != 3){FirstWinText.text = "三星通关可获得更多奖励";}}
            if (!PlayerPrefs.HasKey(scene.name))
            {
                FirstWinText.text = "首次通关：金币+" + AwardCoin;
                PlayerPrefs.SetInt("Coin", PlayerPrefs.GetInt("Coin") + AwardCoin);
            }
            // A missing scene key reads as 0. A first clear pays AwardCoin, and a first three-star
            // result pays another AwardCoin, so both on one run give 2×. Only an
            // improvement is saved. TotalStar gains the difference, e.g. saved 1 and now 3 adds 2.
            if(PlayerPrefs.GetInt("WinStar") > PlayerPrefs.GetInt(scene.name))
            {
                if (PlayerPrefs.GetInt("WinStar") > 2)
                {
                    FirstWinText.text = "首次满星：金币+" + AwardCoin;
                    PlayerPrefs.SetInt("Coin", PlayerPrefs.GetInt("Coin") + AwardCoin);

                    if (!PlayerPrefs.HasKey(scene.name)) { FirstWinText.text = "首次直接满星通关：金币+" + AwardCoin*2; }
                }

            PlayerPrefs.SetInt("TotalStar", PlayerPrefs.GetInt("TotalStar") + PlayerPrefs.GetInt("WinStar") - PlayerPrefs.GetInt(scene.name));
            PlayerPrefs.SetInt(scene.name, PlayerPrefs.GetInt("WinStar"));
            }
            if (PlayerPrefs.GetInt("WinStar") > 1)
            {
                Star2.gameObject.SetActive(true);
            }
            if (PlayerPrefs.GetInt("WinStar") > 2)
            {
                Star3.gameObject.SetActive(true);
            }
            PlayerPrefs.SetInt("WinStar", 1);
            Time.timeScale = 0;
            CanvasWin.gameObject.SetActive(true);
            
        }
    }
}
