/*
 * Drives the main menu, character selection, loading screen and world map through the scene host,
 * then checks results through PlayerPrefs, canvas visibility, audio playback and the active scene
 * name. Most tests build the menu with the Menu helper, which controls the "initialize" flag that
 * decides between a first-run redirect and a normal menu. Each test starts from the state
 * SceneTest provides, so any PlayerPrefs keys a test needs must be set before the scene is opened.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuTests : SceneTest
{
    /// <summary>
    /// Any positive value is written to "initialize" before the scene opens; passing 0 leaves the
    /// key untouched, which is how the first-run path is reached. The default of 2 gives an
    /// already-initialized menu.
    /// </summary>
    static mainUI Menu(int initialize = 2)
    {
        if (initialize > 0)
        {
            PlayerPrefs.SetInt("initialize", initialize);
        }
        mainUI menu = null;
        // The factory must be registered before Open, so that opening "GameStart" builds the
        // example menu and captures it in the local.
        Host.Scenes["GameStart"] = () => menu = Example.Menu();
        Host.Open("GameStart");
        // One frame is run so that the menu's startup code has executed before the caller inspects
        // it.
        Host.Frame();
        return menu;
    }

    [Fact]
    public void MainMenu()
    {
        // With "initialize" unset, the first frame writes the default save keys and leaves the
        // menu for the loading scene, with "new2" as its target.
        Menu(0);

        Assert.Equal(1, PlayerPrefs.GetInt("initialize"));
        Assert.Equal(-1, PlayerPrefs.GetInt("TotalStar"));
        Assert.True(PlayerPrefs.HasKey("MaxScore") && PlayerPrefs.HasKey("World1") && PlayerPrefs.HasKey("World10"));
        Assert.Equal("LoadScene", SceneManager.GetActiveScene().name);
        Assert.Equal("new2", PlayerPrefs.GetString("goto"));
    }

    [Fact]
    public void MenuStaysOnceInitializedAndReopensTheLevels()
    {
        // Both keys are set before the menu opens so that its startup reads them. ChooseWorld 1
        // makes it open on the level canvas instead of the start canvas.
        PlayerPrefs.SetInt("Coin", 30);
        PlayerPrefs.SetInt("ChooseWorld", 1);

        mainUI menu = Menu();

        Assert.Equal("GameStart", SceneManager.GetActiveScene().name);
        Assert.True(menu.CanvasLevel.gameObject.activeSelf);
        Assert.False(menu.CanvasBegin.gameObject.activeSelf);
        Assert.Equal("30", menu.Coin.text);
    }

    [Fact]
    public void MenuButtonsSwitchCanvasesAndPlaySounds()
    {
        mainUI menu = Menu();
        // This only checks activeSelf on the canvas's own object, not whether its parents are
        // active.
        Func<Canvas, bool> shown = canvas => canvas.gameObject.activeSelf;

        menu.StartGame();
        Assert.True(shown(menu.CanvasChoose) && !shown(menu.CanvasBegin) && menu.SoundPlay.isPlaying);
        menu.ExitChoose();
        Assert.True(!shown(menu.CanvasChoose) && shown(menu.CanvasBegin) && menu.SoundCancle.isPlaying);
        menu.GoInfomation();
        Assert.True(shown(menu.CanvasInfomation) && !shown(menu.CanvasBegin) && menu.SoundSelect.isPlaying);
        menu.ExitInfomation();
        Assert.True(!shown(menu.CanvasInfomation) && shown(menu.CanvasBegin));
        menu.GoSupport();
        Assert.True(menu.CanvasSupport.activeSelf);
        menu.ExitSupport();
        Assert.False(menu.CanvasSupport.activeSelf);
        menu.Level();
        Assert.True(shown(menu.CanvasLevel) && !shown(menu.CanvasBegin));
        menu.ExitLevel();
        Assert.True(!shown(menu.CanvasLevel) && shown(menu.CanvasBegin));
        menu.GoShop();
        Assert.True(shown(menu.CanvasShop) && !shown(menu.CanvasBegin));
        menu.ExitShop();
        Assert.True(!shown(menu.CanvasShop) && shown(menu.CanvasBegin));

        // The standard output is swapped for the call and then restored before the assertion, so a
        // failing check cannot leave Console redirected for later tests.
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        menu.otherGame();
        Console.SetOut(console);
        Assert.StartsWith("https://", output.ToString());
    }

    [Fact]
    public void CharacterChoice()
    {
        mainUI menu = Menu();

        menu.StartGame();
        Assert.Equal("1/5", menu.text.text);
        Assert.False(menu.LastArrow.activeSelf);
        // Five presses starting from 1 go one past the last character. The count stays at 5/5, so
        // Next ignores presses at the end.
        for (int i = 0; i < 5; i++)
        {
            menu.Next();
        }
        Assert.Equal("5/5", menu.text.text);
        Assert.False(menu.NextArrow.activeSelf);
        Assert.True(menu.ob5.activeSelf && menu.scene5.activeSelf && !menu.ob4.activeSelf);
        menu.Select();

        // The choice must survive a scene change: the player built in level 1-1 takes ID 5 and
        // that character's stats.
        Host.Open("1-1");
        player player = Example.Player();
        Host.Frame();
        Assert.Equal(5, player.ID);
        Assert.Equal(400, player.hpmax);
        Assert.Equal(3, player.Energymax);
        Assert.Equal(12, player.Vmax);
    }

    [Fact]
    public void ArrowsStopAtTheFirstCharacterAndShowBetween()
    {
        mainUI menu = Menu();
        menu.StartGame();

        // Last on the first character keeps 1/5 and plays no page sound. Only a real move (Next to
        // 2/5) plays it and shows both arrows.
        menu.Last();
        Assert.Equal("1/5", menu.text.text);
        Assert.False(menu.book.isPlaying);
        menu.Next();
        Assert.Equal("2/5", menu.text.text);
        Assert.True(menu.LastArrow.activeSelf && menu.NextArrow.activeSelf && menu.book.isPlaying);
    }

    [Fact]
    public void LevelsOwnNumbersAreKeptUntrimmed()
    {
        // With UseFollowingNum set, the hpmax and Energymax assigned here survive the first frame:
        // hp is filled to 100 and Vmax comes out as 30.
        player player = Player(3);
        player.UseFollowingNum = true;
        player.hpmax = 100;
        player.Energymax = 3;
        Host.Frame();
        Assert.Equal(2, PlayerPrefs.GetInt("newID"));
        Assert.Equal(30, player.Vmax);
        Assert.Equal(100, player.hp);
    }

    [Fact]
    public void VolumeSettings()
    {
        mainUI menu = Menu();
        menu.slider1.value = -20;
        menu.SetVolume1();
        menu.slider2.value = -5;
        menu.SetVolume2();

        menu.audioMixer.GetFloat("VolumeMain", out float main);
        menu.audioMixer.GetFloat("VolumeSe", out float effects);
        Assert.Equal(-20, main);
        Assert.Equal(-5, effects);
        // The menu is rebuilt from scratch, so the sliders showing -20 and -5 proves the volumes
        // were saved and read back, not just kept on the old object.
        menu = Menu();
        Assert.Equal(-20, menu.slider1.value);
        Assert.Equal(-5, menu.slider2.value);
    }

    [Fact]
    public void LoadingScreen()
    {
        LoadScene loading = null;
        Host.Scenes["LoadScene"] = () => loading = Example.Loading();
        LoadScene.Goto("1-1");
        // After 300 frames the bar is half full, with exactly one of the ten pictures shown.
        // Another 302 frames complete the load and switch to 1-1.
        Host.Frame(300);

        GameObject[] pictures = { loading.o1, loading.o2, loading.o3, loading.o4, loading.o5, loading.o6, loading.o7, loading.o8, loading.o9, loading.o10 };
        Assert.Single(pictures, picture => picture.activeSelf);
        Assert.Equal("50%", loading.textload.text);
        Assert.Equal(0.5f, loading.load.fillAmount);
        Assert.Equal((1f, 1f), (loading.textload.color.r, loading.textload.color.g));
        Assert.Equal("Loading...", loading.textloading.text);
        Host.Frame(302);
        Assert.Equal("1-1", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void MenuEntriesGoThroughTheLoadingScreen()
    {
        mainUI menu = Menu();

        // Infinity only records the target and swaps the music for the transfer sound. The scene
        // change happens on a later frame, as LoadSceneDirectly shows next.
        menu.Infinity();
        Assert.Equal("InfinityMode", PlayerPrefs.GetString("goto"));
        Assert.False(menu.bgm.isPlaying);
        Assert.True(menu.SoundTransfer.isPlaying);
        menu.LoadSceneDirectly("1-2");
        Assert.Equal("1-2", PlayerPrefs.GetString("goto"));
        Host.Frame();
        Assert.Equal("LoadScene", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void WorldMap()
    {
        PlayerPrefs.SetInt("ChooseWorld", 2);
        WorldChoose map = new GameObject("map").AddComponent<WorldChoose>();
        map.World1 = new GameObject("World1");
        map.World1.SetActive(false);
        map.WorldMapUI = new GameObject("WorldMapUI");

        // The component is built by hand, so its fields exist before its first frame. That frame
        // consumes ChooseWorld (reset to 0), stores 2 as WorldID, shows World1 and hides the map
        // UI.
        Host.Frame();

        Assert.True(map.World1.activeSelf);
        Assert.False(map.WorldMapUI.activeSelf);
        Assert.Equal(2, PlayerPrefs.GetInt("WorldID"));
        Assert.Equal(0, PlayerPrefs.GetInt("ChooseWorld"));
    }

    [Fact]
    public void ChosenWorldShowsAloneUntilBackToTheMap()
    {
        Menu();
        // Exactly one WorldChoose must exist in the opened menu scene; Single throws otherwise.
        WorldChoose map = Host.Objects.Select(o => o.GetComponent<WorldChoose>()).Single(w => w != null);

        map.ChooseWorld(3);
        Assert.True(map.World3.activeSelf && !map.World1.activeSelf && !map.WorldMapUI.activeSelf);
        Assert.Equal(3, PlayerPrefs.GetInt("WorldID"));
        map.BackToWorld();
        Assert.True(!map.World3.activeSelf && map.WorldMapUI.activeSelf);
    }
}
