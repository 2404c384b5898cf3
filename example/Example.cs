/*
 * Plays a short session and prints what it sees. Main registers a builder per scene name in
 * Host.Scenes, so each time Host opens a scene the matching method builds that scene's objects and
 * stores them in the static fields. Main reads those fields while it drives frames, mouse input
 * and contacts through Host. Each builder assigns its references before calling Host.Wire, which
 * fills only the public engine fields that are still null.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The host's part for one short play: each scene is built in code when it loads, with its fields
/// wired as the scene file would, then frames run with the mouse and contacts given as Unity would.
/// </summary>
public class Example
{
    /// <summary>
    /// The scene builders reassign these each time their scene opens, so after a reload they point
    /// at the new objects.
    /// </summary>
    static mainUI menu;
    static LoadScene loading;
    static player player;
    static LevelMode level;
    static GameObject[] enemies;

    public static void Main()
    {
        // The lambda stores the built menu in the field, so the final coin read sees the menu that
        // GoToMainMenu rebuilds.
        Host.Scenes["GameStart"] = () => menu = Menu();
        Host.Scenes["LoadScene"] = () => loading = Loading();
        Host.Scenes["new2"] = Tutorial;
        Host.Open("GameStart");
        // This frame runs Start on the menu scripts; any scene load they request happens only at
        // the end of a frame.
        Host.Frame();
        for (int frame = 1; SceneManager.GetActiveScene().name == "LoadScene"; frame++)
        {
            Host.Frame();
            // Each frame is 1/60 s at timeScale 1, so 150 frames print the loading text about
            // every 2.5 s.
            if (frame % 150 == 0)
            {
                Console.WriteLine("Loading " + loading.textload.text);
            }
        }

        // Press, move and release each get their own frame because Input's down and up flags last
        // for one frame only and are cleared at its end.
        Host.Press(new Vector3(0, 0, 0));
        Host.Frame();
        Host.Move(new Vector3(140, 70, 0));
        Host.Frame();
        Host.Release();
        Host.Frame();
        Console.WriteLine("Launch velocity: (" + player.v.velocity.x + ", " + player.v.velocity.y + ")");
        foreach (GameObject enemy in enemies)
        {
            Host.Collide(enemy, player.gameObject);
            Host.Frame();
            Console.WriteLine("Kills: " + level.TargetText.text);
        }
        while (!level.CanvasWin.gameObject.activeSelf)
        {
            Host.Frame();
        }
        Console.WriteLine("Win: " + level.FirstWinText.text);
        Console.WriteLine("Coins: " + PlayerPrefs.GetInt("Coin") + ", stars: " + PlayerPrefs.GetInt("new2"));

        level.GoToMainMenu();
        // The menu scene is swapped in at the end of the first frame, and the second frame runs
        // the new menu's Start and Update before its coin text is read.
        Host.Frame(2);
        Console.WriteLine("Menu coin text: " + menu.Coin.text);
    }

    static void Tutorial()
    {
        Console.WriteLine("Scene: new2");
        player = Player();
        player.UseFollowingNum = true;
        player.hpmax = 300;
        player.Energymax = 3;
        player.Vmax = 24;
        Hud(player);
        level = Level(player);
        level.LevelName = "Tutorial";
        level.TargetKill = 2;
        level.AwardCoin = 50;
        enemies = new[] { Enemy(new Vector3(5, 2, 0)).gameObject, Enemy(new Vector3(-5, 2, 0)).gameObject };
    }

    public static mainUI Menu()
    {
        Console.WriteLine("Scene: GameStart");
        mainUI menu = new GameObject("mainUI").AddComponent<mainUI>();
        Host.Wire(menu, "CanvasBegin");
        Host.Wire(new GameObject("WorldChoose").AddComponent<WorldChoose>(), "WorldMapUI");
        return menu;
    }

    public static LoadScene Loading()
    {
        Console.WriteLine("Scene: LoadScene");
        LoadScene loading = new GameObject("LoadScene").AddComponent<LoadScene>();
        Host.Wire(loading);
        return loading;
    }

    public static GameObject Particle(string name)
    {
        GameObject prefab = Host.Prefab(name);
        // The prefab stays out of Host.Objects, so it gets no frames or messages; the
        // ParticleSystem lets clones made from it be played.
        prefab.AddComponent<ParticleSystem>();
        return prefab;
    }

    public static GameObject Body(string name, string tag, Vector3 position)
    {
        GameObject body = new GameObject(name) { tag = tag };
        body.transform.position = position;
        body.AddComponent<Rigidbody2D>();
        body.AddComponent<Collider2D>();
        return body;
    }

    /// <summary>
    /// The player named "player" with its camera, aim line and particle prefabs.
    /// </summary>
    public static player Player()
    {
        player player = Body("player", "Player", new Vector3(0, 0, 0)).AddComponent<player>();
        GameObject view = new GameObject("camera");
        view.AddComponent<Camera>();
        // The camera and its player link are set before Host.Wire, which skips fields that are
        // already assigned, so both survive wiring.
        player.camera = view.AddComponent<camera>();
        player.camera.player = player;
        Host.Wire(player.camera);
        GameObject arrow = new GameObject("line");
        arrow.AddComponent<SpriteRenderer>();
        player.line = arrow.AddComponent<line>();
        player.ParticleDie = Particle("die");
        player.ParticleRelease = Particle("release");
        Host.Wire(player);
        return player;
    }

    public static Hp Hud(player player)
    {
        GameObject bar = new GameObject("Hp");
        bar.AddComponent<Image>();
        Hp hud = bar.AddComponent<Hp>();
        hud.player = player;
        Host.Wire(hud);
        return hud;
    }

    public static LevelMode Level(player player)
    {
        LevelMode level = new GameObject("LevelMode").AddComponent<LevelMode>();
        level.player = player;
        Host.Wire(level);
        return level;
    }

    public static enermyRed Enemy(Vector3 position)
    {
        enermyRed enemy = Body("enermyRed", "enermy", position).AddComponent<enermyRed>();
        enemy.Particle = Particle("die");
        enemy.Particle2 = Particle("hit");
        return enemy;
    }
}
