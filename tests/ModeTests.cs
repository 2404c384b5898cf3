/*
 * Exercises the game modes: enemy spawners driven by kill count or by time, the level mode with
 * its star and coin rewards, win and death screens, endless mode scoring, and the death menu.
 * Several tests pass events to the mode objects through PlayerPrefs keys such as "kill", "Win",
 * "WinStar" and "player.hp". The Level and Endless helpers prepare a mode up to the point each
 * test then checks.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class ModeTests : SceneTest
{
    /// <summary>
    /// Instantiated objects are named after their prefab plus "(Clone)", so this selects spawned
    /// copies by prefab name. An empty name matches every clone.
    /// </summary>
    static GameObject[] Made(string name = "")
    {
        return Host.Objects.Where(o => o.name.EndsWith(name + "(Clone)")).ToArray();
    }

    /// <summary>
    /// This is the squared distance from the origin in the xy-plane, so it can be compared with
    /// squared limits without a square root.
    /// </summary>
    static float Distance2(GameObject o)
    {
        return o.transform.position.x * o.transform.position.x + o.transform.position.y * o.transform.position.y;
    }

    [Fact]
    public void EnemySpawning()
    {
        player player = Player(1);
        Generation spawner = new GameObject("spawner").AddComponent<Generation>();
        spawner.player = player;
        // The spawn area is the square from -50 to 50 on both axes around a player at the origin.
        spawner.minx = spawner.miny = -50;
        spawner.maxx = spawner.maxy = 50;
        Host.Wire(spawner);
        Host.Frame();

        GameObject[] start = Made();
        // The first frame fills the area with 280 to 300 enemies. Every enemy is more than about
        // 14.1 units away (squared 200) and every laser more than about 31.6 (squared 1000). No
        // shooters appear yet.
        Assert.InRange(start.Length, 280, 300);
        Assert.All(start, o => Assert.True(Distance2(o) > 200));
        Assert.All(Made("ObLaser"), o => Assert.True(Distance2(o) > 1000));
        Assert.Empty(Made("ObShooter"));
        // Each new kill count produces exactly one more spawn, so 200 raises give start.Length +
        // 200, and shooters start appearing somewhere within that range.
        for (int kill = 1; kill <= 200; kill++)
        {
            player.kill = kill;
            Host.Frame();
        }
        Assert.Equal(start.Length + 200, Made().Length);
        Assert.NotEmpty(Made("ObShooter"));
    }

    [Fact]
    public void TimedSpawning()
    {
        GenerationByTime spawner = new GameObject("spawner").AddComponent<GenerationByTime>();
        spawner.transform.position = At(4, 4);
        Host.Wire(spawner);

        // Nothing appears in the first 59 frames; the 60th frame spawns at the spawner's own
        // position (4, 4).
        Host.Frame(59);
        Assert.Empty(Made());
        Host.Frame();
        Assert.Equal((4f, 4f), (Made()[0].transform.position.x, Made()[0].transform.position.y));
    }

    [Fact]
    public void TimedSpawningInAnAreaCatchesUpAtAHighTimeScale()
    {
        GenerationByTime spawner = new GameObject("spawner").AddComponent<GenerationByTime>();
        spawner.xyPlane = true;
        Host.Wire(spawner);
        // At time scale 130, one frame covers enough scaled time for two spawns. With xyPlane set
        // they land within ±0.5 on x.
        Time.timeScale = 130;

        Host.Frame();
        Assert.Equal(2, Made().Length);
        Assert.All(Made(), o => Assert.InRange(o.transform.position.x, -0.5f, 0.5f));
    }

    /// <summary>
    /// A positive saved value is written under the level's own key as the stars already earned; 0
    /// means never cleared. WinStar is written only after the first frame, so the level reads it
    /// when it wins, not at setup.
    /// </summary>
    static LevelMode Level(int saved, int stars)
    {
        Host.Open("1-1");
        if (saved > 0)
        {
            PlayerPrefs.SetInt("1-1", saved);
        }
        LevelMode level = Example.Level(Player(1));
        level.LevelName = "1-1";
        level.TargetKill = 2;
        level.AwardCoin = 50;
        Host.Frame();
        PlayerPrefs.SetInt("WinStar", stars);
        return level;
    }

    [Fact]
    public void LevelMode()
    {
        LevelMode level = Level(0, 1);

        // Each write of 1 to "kill" moves the goal text up by one kill (1/2 after the first). The
        // second reaches TargetKill 2 and starts the win.
        PlayerPrefs.SetInt("kill", 1);
        Host.Frame();
        Assert.Equal(-40 / 3f, level.NameOb.transform.position.y, 3);
        Assert.Equal("目标：击败 1/2 个敌人。", level.TargetText.text);
        PlayerPrefs.SetInt("kill", 1);
        Host.Frame();
        // On victory, time slows to 0.1 and touch is disabled. After 60 more frames the win canvas
        // shows and the music is lowered.
        Assert.Equal(0.1f, Time.timeScale);
        Assert.False(level.player.EnableTouch);
        Host.Frame(60);
        Assert.True(level.CanvasWin.gameObject.activeSelf);
        Assert.True(level.bgm.volume < 0.6f);
        Assert.Equal("首次通关：金币+50", level.FirstWinText.text);
        Assert.Equal((1, 1, 2), (PlayerPrefs.GetInt("1-1"), PlayerPrefs.GetInt("TotalStar"), PlayerPrefs.GetInt("initialize")));
        // The coin award is paid a few frames after the win canvas appears, not together with it.
        Host.Frame(10);
        Assert.Equal(50, PlayerPrefs.GetInt("Coin"));
    }

    /// <summary>
    /// Each row is saved stars, stars now, coins paid, reward text, stars saved after and
    /// TotalStar. TotalStar grows by the improvement only: 0→3 adds 3, 1→3 adds 2, 1→2 adds 1 and
    /// pays no coins, and 3→1 keeps the saved 3 and adds 0.
    /// </summary>
    [Theory]
    [InlineData(0, 3, 100, "首次直接满星通关：金币+100", 3, 3)]
    [InlineData(1, 3, 50, "首次满星：金币+50", 3, 2)]
    [InlineData(1, 2, 0, "三星通关可获得更多奖励", 2, 1)]
    [InlineData(3, 1, 0, "你已获得该关卡全部奖励", 3, 0)]
    public void StarsAndCoinsArePaidForImprovementsOnly(int saved, int stars, int coins, string text, int savedAfter, int totalStar)
    {
        LevelMode level = Level(saved, stars);

        Host.Frame();
        Assert.Equal(stars > 1, level.Star12.activeSelf);
        level.player.kill = 2;
        Host.Frame(62);
        Assert.Equal((coins, text), (PlayerPrefs.GetInt("Coin"), level.FirstWinText.text));
        Assert.Equal((savedAfter, totalStar), (PlayerPrefs.GetInt("1-1"), PlayerPrefs.GetInt("TotalStar")));
        Assert.Equal((stars > 1, stars > 2), (level.Star2.activeSelf, level.Star3.activeSelf));
    }

    [Fact]
    public void WinFlagWinsAndIsCleared()
    {
        LevelMode level = Level(0, 1);
        // The Win flag must win on its own, because TargetKill 999 cannot be reached within the
        // test.
        level.winOf1 = true;
        level.TargetKill = 999;

        Host.Frame();
        Assert.False(level.victory);
        PlayerPrefs.SetInt("Win", 1);
        Host.Frame();
        Assert.True(level.victory);
        Assert.Equal(0, PlayerPrefs.GetInt("Win"));
    }

    [Fact]
    public void DeathScreenShowsAfterDeathTime()
    {
        LevelMode level = Level(0, 1);
        // With hp at 1 the player dies on the next frame. The death canvas appears 60 frames later
        // and stops time.
        level.player.hp = 1;

        Host.Frame(59);
        Assert.False(level.CanvasDie.gameObject.activeSelf);
        Host.Frame();
        Assert.True(level.CanvasDie.gameObject.activeSelf);
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void LevelLeavesForTheSameLevelOrTheWorldItCameFrom()
    {
        LevelMode level = Level(0, 1);

        // ReTry is called with time stopped, so the check for 1 proves that leaving resets the
        // time scale.
        Time.timeScale = 0;
        level.ReTry();
        Host.Frame();
        Assert.Equal("1-1", SceneManager.GetActiveScene().name);
        Assert.DoesNotContain(level.gameObject, Host.Objects);
        Assert.Equal(1, Time.timeScale);
        // GoToLevelChoose moves the stored WorldID into ChooseWorld and clears WorldID, so the
        // menu reopens on that world.
        PlayerPrefs.SetInt("WorldID", 3);
        level.GoToLevelChoose();
        Host.Frame();
        Assert.Equal("GameStart", SceneManager.GetActiveScene().name);
        Assert.Equal((3, 0), (PlayerPrefs.GetInt("ChooseWorld"), PlayerPrefs.GetInt("WorldID")));
    }

    static InfinityMode Endless(int score)
    {
        PlayerPrefs.SetInt("MaxScore", 20000);
        InfinityMode mode = new GameObject("InfinityMode").AddComponent<InfinityMode>();
        mode.player = Player(1);
        Host.Wire(mode);
        Host.Frame();
        Assert.Equal("最高分数：20000", mode.textscoreWhenPlay.text);
        mode.player.score = score;
        // A -9999 write to "player.hp" is fatal. The death canvas is still hidden after 120 frames
        // and shows within the next 10.
        PlayerPrefs.SetFloat("player.hp", -9999);
        Host.Frame(120);
        Assert.False(mode.CanvasDie.gameObject.activeSelf);
        Host.Frame(10);
        return mode;
    }

    [Fact]
    public void InfinityMode()
    {
        InfinityMode mode = Endless(25000);

        Assert.True(mode.CanvasDie.gameObject.activeSelf);
        // A score of 25000 beats the stored 20000: it pays 490 coins, shows the new-record text
        // and becomes MaxScore.
        Assert.Equal(("分数：25000", "金币+490", "新纪录！"), (mode.textscore.text, mode.textcoin.text, mode.textnew.text));
        Assert.Equal((490, 25000), (PlayerPrefs.GetInt("Coin"), PlayerPrefs.GetInt("MaxScore")));
    }

    [Fact]
    public void ScoreBelowTheRecordKeepsIt()
    {
        InfinityMode mode = Endless(1000);

        // A score of 1000 pays 10 coins, leaves the record text empty and keeps MaxScore at 20000.
        Assert.Equal(("金币+10", ""), (mode.textcoin.text, mode.textnew.text));
        Assert.Equal(20000, PlayerPrefs.GetInt("MaxScore"));
    }

    [Fact]
    public void DeathScreen()
    {
        // Both scenes are opened so that Restart has a level to reload. It lands on build index 1
        // with time running again and removes the die object.
        Host.Open("GameStart");
        Host.Open("1-1");
        Die die = new GameObject("die").AddComponent<Die>();

        Time.timeScale = 0;
        die.Restart();
        Host.Frame();
        Assert.Equal((1, 1f), (SceneManager.GetActiveScene().buildIndex, Time.timeScale));
        Assert.DoesNotContain(die.gameObject, Host.Objects);
        Time.timeScale = 0;
        die.MainUI();
        Host.Frame();
        Assert.Equal(("GameStart", 1f), (SceneManager.GetActiveScene().name, Time.timeScale));
    }
}
