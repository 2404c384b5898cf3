/*
 * Runs the main menu: it switches the active canvas, plays a sound for each button, keeps volume
 * and first-run state in PlayerPrefs and pages through five world previews. Start sets timing and
 * audio, writes default keys on first run, may leave for another scene and may jump straight to
 * the level canvas. Next and Last move shopID and call ShopUpdate, which shows only the matching
 * preview and arrows.
 */
using UnityEngine;
using UnityEngine.Video;
using UnityEngine.SceneManagement;
using System.Data.SqlTypes;
using Color = UnityEngine.Color;
using UnityEngine.Audio;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class mainUI : MonoBehaviour
{
    public AudioMixer audioMixer;

    public GameObject ob1;//世界物品
    public GameObject ob2;
    public GameObject ob3;
    public GameObject ob4;
    public GameObject ob5;
    public GameObject scene1;//世界场景
    public GameObject scene2;
    public GameObject scene3;
    public GameObject scene4;
    public GameObject scene5;

    public GameObject LastArrow;//世界箭头
    public GameObject NextArrow;

    public GameObject CanvasSupport;//主画布

    public Canvas CanvasBegin;//菜单
    public Canvas CanvasShop;//选择世界
    public Canvas CanvasChoose;//选择初始星球
    public Canvas CanvasInfomation;//设置界面
    public Canvas CanvasLevel;//等级

    public Text text;//“1/3”
    public Text Coin;//金币数量

    public Slider slider1;//音量1（主音量）
    public Slider slider2;//音量2 (UI音量)

    [Header("音效")]
    public AudioSource bgm;//bgm
    public AudioSource book;//点击书
    public AudioSource SoundPlay;//打开游戏
    public AudioSource SoundCancle;//取消点击
    public AudioSource SoundSelect;//播放选中（通用）
    public AudioSource SoundTransfer;//特异性爆炸音效

    public GameObject 测试图片;

    public int shopID = 1;//世界信息
    public int shopIDmax = 5;

    public void Start()
    {
        // Resetting timeScale and the mixer pitch to 1 keeps any earlier slow-down of time or
        // pitch out of the menu.
        Application.targetFrameRate = 60;
        Time.timeScale = 1;
        bgm.Play();
        audioMixer.SetFloat("Pitch", 1f);
        // Missing keys read as 0, so on first run both sliders start at 0.
        slider1.value = PlayerPrefs.GetFloat("VolumeMain");
        slider2.value = PlayerPrefs.GetFloat("VolumeSe");

        if (PlayerPrefs.HasKey("测试"))//测试启动
        {
            测试图片.gameObject.SetActive(true);
        }
        // While the test key exists, coins are reset to 99999 on every start, not only the first.
        if (PlayerPrefs.HasKey("测试"))
        {
            PlayerPrefs.SetInt("Coin", 99999);
        }
        // Runs once, because the initialize key marks that the defaults were written; in test mode
        // it is set to 2 with 666 stars, so the next check keeps the menu.
        if (!PlayerPrefs.HasKey("initialize"))//初始化
        {
            PlayerPrefs.SetInt("initialize", 1);
            PlayerPrefs.SetInt("busy", 0);
            PlayerPrefs.SetInt("TotalStar", -1);//记录总星数
            if (PlayerPrefs.HasKey("测试"))
            {
                PlayerPrefs.SetInt("initialize", 2);//2.进入可以跳过强制新手光标的一切常规模式游戏状态
                PlayerPrefs.SetInt("TotalStar", 666);
                PlayerPrefs.SetInt("Coin", 99999);
            }

            PlayerPrefs.SetInt("MaxScore", 0);
            PlayerPrefs.SetInt("World1", 0);
            PlayerPrefs.SetInt("World2", 0);
            PlayerPrefs.SetInt("World3", 0);
            PlayerPrefs.SetInt("World4", 0);
            PlayerPrefs.SetInt("World5", 0);
            PlayerPrefs.SetInt("World6", 0);
            PlayerPrefs.SetInt("World7", 0);
            PlayerPrefs.SetInt("World8", 0);
            PlayerPrefs.SetInt("World9", 0);
            PlayerPrefs.SetInt("World10", 0);

        }

        // Any value other than 2 sends the player to new2 on each start, so this menu only stays
        // up once something stores 2.
        if (PlayerPrefs.GetInt("initialize") != 2)//2.进入正常状态
        {
            LoadScene.Goto("new2");
        }
        UpdateLevel();

        // A saved world choice opens the level canvas at once; WorldChoose reads that key later
        // and clears it.
        if (PlayerPrefs.GetInt("ChooseWorld")>0)
        {
            Level();//直接回到本世界
        }
    }

    public void UpdateLevel()
    {
    }
    public void LoadSceneDirectly(string Scenename)
    {
        LoadScene.Goto(Scenename);
    }
    /// <summary>
    /// Opening the start-planet choice plays the start sound and refreshes the previews for the
    /// current shopID.
    /// </summary>
    public void StartGame()
    {
        CanvasChoose.gameObject.SetActive(true);//1.进入选择界面
        CanvasBegin.gameObject.SetActive(false);//2.退出Begin界面
        SoundPlay.Play();
        ShopUpdate();
    }

    /// <summary>
    /// Stores the shown world under ID and then leaves the shop, so both the select sound and the
    /// cancel sound play.
    /// </summary>
    public void Select()//选择一个世界
    {
        PlayerPrefs.SetInt("ID", shopID);
        SoundSelect.Play();
        ExitShop();
    }
    public void GoShop()
    {
        transform.position = new Vector3(-32.36f, -0.82f, -10);//黑洞位置（屏幕外）
        CanvasShop.gameObject.SetActive(true);
        CanvasBegin.gameObject.SetActive(false);
        ShopUpdate();
    }
    /// <summary>
    /// Start also calls this when a world choice is saved, so it hides the start-planet canvas as
    /// well as the main menu.
    /// </summary>
    public void Level()
    {
        SoundSelect.Play();
        CanvasChoose.gameObject.SetActive(false);//直接启动世界
        CanvasBegin.gameObject.SetActive(false);
        CanvasLevel.gameObject.SetActive(true);
    }
    public void ExitLevel()
    {
        SoundCancle.Play();
        CanvasBegin.gameObject.SetActive(true);//回到主菜单
        CanvasLevel.gameObject.SetActive(false);
    }
    public void Infinity()
    {
        bgm.Stop();
        LoadScene.Goto("InfinityMode");
        SoundTransfer.Play();
    }
    public void ExitShop()//退出一个世界的选择
    {
        //             前进         上升     Z轴
        transform.position = new Vector3(-1.4f, 3.44f, -10);//回归摄像头/黑洞位置
        CanvasShop.gameObject.SetActive(false);
        CanvasBegin.gameObject.SetActive(true);
        SoundCancle.Play();
    }
    /// <summary>
    /// Calling Play on a source that is already playing restarts it from the beginning.
    /// </summary>
    public void ExitChoose()//退出初始星球选择，回到主菜单
    {
        bgm.Play();//BGM播放
        SoundCancle.Play();
        CanvasChoose.gameObject.SetActive(false);
        CanvasBegin.gameObject.SetActive(true);
    }
    public void ExitInfomation()//退出游戏信息设置
    {
        SoundCancle.Play();
        CanvasInfomation.gameObject.SetActive(false);
        CanvasBegin.gameObject.SetActive(true);
    }
    public void GoInfomation()
    {
        SoundSelect.Play();
        CanvasInfomation.gameObject.SetActive(true);
        CanvasBegin.gameObject.SetActive(false);
    }
    public void ExitSupport()//退出赞助界面
    {
        SoundCancle.Play();
        CanvasSupport.gameObject.SetActive(false);
    }
    public void GoSupport()
    {
        SoundSelect.Play();
        CanvasSupport.gameObject.SetActive(true);
    }

    public void otherGame()
    {
        Application.OpenURL("https://www.taptap.com/app/APP_ID");
    }

    /// <summary>
    /// The slider value goes to the mixer parameter and to PlayerPrefs under the same name, and
    /// Start reads it back into the slider.
    /// </summary>
    public void SetVolume1()//改变音量1
    {
        audioMixer.SetFloat("VolumeMain",slider1.value);
        PlayerPrefs.SetFloat("VolumeMain",slider1.value);
    }
    public void SetVolume2()//改变音量2
    {
        audioMixer.SetFloat("VolumeSe",slider2.value);
        PlayerPrefs.SetFloat("VolumeSe",slider2.value);
    }
    public void Next()//下一个世界
    {
        // The equality guards keep shopID between 1 and shopIDmax as long as it starts in that
        // range, and the book sound plays only when the page changes.
        if (shopID != shopIDmax)
        {
            shopID += 1;
            ShopUpdate();//更新世界
            book.Play();
        }
    }
    public void Last()
    {
        if (shopID != 1)
        {
            shopID -= 1;
            ShopUpdate();
            book.Play();
        }
    }

    private void Update()//更新金币显示
    {
        // Without a Coin key the text keeps whatever it last showed.
        if (PlayerPrefs.HasKey("Coin"))
        {
            Coin.text = "" + PlayerPrefs.GetInt("Coin");
        }
    }

    private void ShopUpdate()//更新世界外观
    {
        ob1.gameObject.SetActive(false);
        ob2.gameObject.SetActive(false);
        ob3.gameObject.SetActive(false);
        ob4.gameObject.SetActive(false);
        ob5.gameObject.SetActive(false);
        scene1.gameObject.SetActive(false);
        scene2.gameObject.SetActive(false);
        scene3.gameObject.SetActive(false);
        scene4.gameObject.SetActive(false);
        scene5.gameObject.SetActive(false);
        // Both arrows are shown first and then hidden at each end; with shopIDmax 1 both end up
        // hidden.
        LastArrow.gameObject.SetActive(true);//显示箭头（设置箭头的可见性）
        NextArrow.gameObject.SetActive(true);
        if (shopID == 1)
        {
            LastArrow.gameObject.SetActive(false);
        }
        if (shopID == shopIDmax)
        {
            NextArrow.gameObject.SetActive(false);
        }

        // Shows the page as, for example, 2/5.
        text.text = shopID + "/" + shopIDmax;

        // Only IDs 1 to 5 have previews, so a larger shopIDmax lets shopID reach values that match
        // no case and leave every preview hidden.
        switch (shopID)//根据世界显示当前世界
        {
            case 1:
                ob1.gameObject.SetActive(true);
                scene1.gameObject.SetActive(true);
                break;
            case 2:
                ob2.gameObject.SetActive(true);
                scene2.gameObject.SetActive(true);
                break;
            case 3:
                ob3.gameObject.SetActive(true);
                scene3.gameObject.SetActive(true);
                break;
            case 4:
                ob4.gameObject.SetActive(true);
                scene4.gameObject.SetActive(true);
                break;
            case 5:
                ob5.gameObject.SetActive(true);
                scene5.gameObject.SetActive(true);
                break;
        }
    }

}
