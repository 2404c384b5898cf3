/*
 * Checks the player controller in play: drag-to-launch physics, aiming feedback, the energy
 * economy, damage and healing, the following camera and the HUD with its combo counter. Most tests
 * build a character with Player(id) and drive it with Press, Move, Release, Drag and Frame. Damage
 * and healing are sent as signed amounts through the "player.hp" PlayerPrefs key. Character 1 has
 * 300 max hp and 5 max energy in these tests.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayTests : SceneTest
{
    [Fact]
    public void DragToLaunch()
    {
        player player = Player(1);

        Drag(At(100, 100), At(240, 100));

        // A 140 px drag gives 140 × 2.5 / 35 = 10 units per second along the drag. The launch
        // costs one energy, taking 5 down to 4, and normal time resumes.
        Assert.Equal(140 * 2.5f / 35, player.v.velocity.x, 4);
        Assert.Equal(0, player.v.velocity.y, 4);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(4, player.Energy, 4);
    }

    [Fact]
    public void AimPlacesTheArrowAndReleaseSpawnsTheParticle()
    {
        player player = Player(3);
        player.transform.position = At(2, 3);
        // Character 3 aims in slow motion at time scale 0.2. The arrow sits on the player and
        // points along the drag (90° for an upward drag). A 210 px drag scales it to 2/3.
        Host.Press(At(0, 0));
        Host.Frame();
        Host.Move(At(0, 210));
        Host.Frame();

        Assert.Equal(0.2f, Time.timeScale);
        Transform arrow = player.line.transform;
        Assert.Equal((2f, 3f), (arrow.position.x, arrow.position.y));
        Assert.Equal(90, arrow.rotation.eulerAngles.z, 1);
        Assert.Equal(2 / 3f, arrow.localScale.x, 4);
        Assert.Equal(0.925f, player.line.GetComponent<SpriteRenderer>().color.r, 4);
        Host.Release();
        Host.Frame();
        // On release the arrow is parked at x = 999 and a "release" particle is spawned and
        // played.
        Assert.Equal(999, arrow.position.x);
        ParticleSystem particle = Host.Objects.Single(o => o.name == "release(Clone)").GetComponent<ParticleSystem>();
        Assert.True(particle.isPlaying);
        Assert.Equal(0.74f, particle.startColor.b);
    }

    [Fact]
    public void CharacterFiveStopsTimeWhileAiming()
    {
        Player(5);
        Host.Press(At(0, 0));
        Host.Frame();

        // Character 5 freezes time completely while the finger is down.
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void LaunchSpeedIsKeptWhenShortRaisedToSevenCappedAtVmaxAndNeedsEnergy()
    {
        player player = Player(1);

        // A 35 px drag (2.5 units per second) is too short: velocity stays 0 and no energy is
        // spent.
        Drag(At(0, 0), At(35, 0));
        Assert.Equal(0, player.v.velocity.x);
        Assert.Equal(5, player.Energy);
        // A 70 px drag would give 5 but is raised to 7. A 700 px drag (50) is capped at character
        // 1's limit of 24.
        Drag(At(0, 0), At(70, 0));
        Assert.Equal(7, player.v.velocity.x, 4);
        Drag(At(0, 0), At(0, 700));
        Assert.Equal(24, player.v.velocity.y, 4);
        // With 0.5 energy the launch is refused, so the earlier 24 upward velocity is left
        // unchanged.
        player.Energy = 0.5f;
        Drag(At(0, 0), At(140, 0));
        Assert.Equal(24, player.v.velocity.y, 4);
    }

    [Fact]
    public void DriftAboveTheFreeSpeedFactorIsCutToVmax()
    {
        player player = Player(1);
        Host.Frame();

        // A drift of 40 is tolerated, but 50 exceeds the allowed multiple of the limit and is cut
        // back to 24.
        player.v.velocity = new Vector2(40, 0);
        Host.Frame();
        Assert.Equal(40, player.v.velocity.x);
        player.v.velocity = new Vector2(50, 0);
        Host.Frame();
        Assert.Equal(24, player.v.velocity.x, 4);
    }

    [Fact]
    public void Energy()
    {
        player player = Player(1);
        Host.Frame();

        player.Energy = 2;
        // Energy regenerates by 0.1 over 60 frames. The getEnergy flag adds a whole point on the
        // next frame, and from 4.9 that point is capped at 5.
        Host.Frame(60);
        Assert.Equal(2.1f, player.Energy, 4);
        player.getEnergy = true;
        Host.Frame();
        Assert.Equal(3.1f, player.Energy, 2);
        player.Energy = 4.9f;
        player.getEnergy = true;
        Host.Frame();
        Assert.Equal(5, player.Energy);
    }

    [Fact]
    public void CharacterEnergyRules()
    {
        player player = Player(3);
        Host.Frame();
        // Character 3 gains energy from movement: speed 10 gives 30 / 12000 in one frame.
        player.Energy = 0;
        player.v.velocity = new Vector2(10, 0);
        Host.Frame();
        Assert.Equal(30 / 12000f, player.Energy, 6);

        Host.Open("1-1");
        player = Player(2);
        Host.Frame();
        // Character 2 at zero energy turns 3 hp into 0.012 energy in a frame, on top of its own 20
        // / 12000 gain.
        player.Energy = 0;
        Host.Frame();
        Assert.Equal(497, player.hp);
        Assert.Equal(20 / 12000f + 0.012f, player.Energy, 6);

        Host.Open("1-1");
        player = Player(4);
        Host.Frame();
        Assert.Equal(0.45f, player.transform.localScale.x, 4);
        // Character 4 shrinks from 0.45 toward 0.2 when it runs out of energy.
        player.Energy = 0;
        Host.Frame();
        Assert.Equal(0.2f, player.transform.localScale.x, 3);
    }

    [Fact]
    public void PlatformAddsOrFillsEnergy()
    {
        player player = Player(1);
        platform platform = new GameObject("platform").AddComponent<platform>();
        Host.Frame();
        player.Energy = 1;

        Host.Collide(platform.gameObject, player.gameObject);
        Assert.Equal(2, player.Energy);
        platform.FullfillEnergy = true;
        Host.Collide(platform.gameObject, player.gameObject);
        Assert.Equal(5, player.Energy);
    }

    [Fact]
    public void DamageAndDeath()
    {
        player player = Player(1);
        Host.Frame();

        // A -100 write brings 300 hp down to 200. After 20 frames a -9999 write kills the player:
        // its object is disabled, the pitch key is set, and a die object is spawned one frame
        // later.
        PlayerPrefs.SetFloat("player.hp", -100);
        Host.Frame();
        Assert.Equal(200, player.hp);
        Host.Frame(20);
        PlayerPrefs.SetFloat("player.hp", -9999);
        Host.Frame(2);
        Assert.False(player.gameObject.activeSelf);
        Assert.Equal(1 / 1.015f - 0.003f, PlayerPrefs.GetFloat("pitch"), 4);
        Host.Frame();
        Assert.Single(Host.Objects, o => o.name == "die(Clone)");
    }

    [Fact]
    public void FlashBlocksDamageHealingAlwaysAppliesUpToMax()
    {
        player player = Player(1);
        Host.Frame();
        PlayerPrefs.SetFloat("player.hp", -100);
        Host.Frame(2);
        Assert.True(player.redPicture.color.a > 0);

        // A second hit one frame after the red flash starts is ignored (hp stays 200), but healing
        // still applies: +50 gives 250, and +500 is capped at the 300 maximum.
        PlayerPrefs.SetFloat("player.hp", -100);
        Host.Frame();
        Assert.Equal(200, player.hp);
        PlayerPrefs.SetFloat("player.hp", 50);
        Host.Frame();
        Assert.Equal(250, player.hp);
        PlayerPrefs.SetFloat("player.hp", 500);
        Host.Frame();
        Assert.Equal(300, player.hp);
    }

    [Fact]
    public void Camera()
    {
        player player = Player(2);
        player.transform.position = At(10, 0);
        camera view = player.camera;
        Camera lens = view.GetComponent<Camera>();

        Host.Frame();
        Assert.True(view.Actor2.activeSelf && !view.Actor1.activeSelf);
        // With the player at x = 10 the camera sits at 2, and moves to 2.8 once a press begins.
        // Holding the press zooms out past size 12; after release it settles back to 7.
        Assert.Equal(2, view.transform.position.x, 4);
        Host.Press(At(0, 0));
        Host.Frame();
        Assert.Equal(2.8f, view.transform.position.x, 4);
        Host.Frame(200);
        Assert.True(lens.orthographicSize > 12);
        Host.Release();
        Host.Frame(100);
        Assert.Equal(7, lens.orthographicSize, 2);

        // The pitch key is applied to the mixer's "Pitch" parameter. A value of 1 becomes 1 /
        // 1.015 - 0.003.
        PlayerPrefs.SetFloat("pitch", 1);
        Host.Frame();
        view.audioMixer.GetFloat("Pitch", out float pitch);
        Assert.Equal(1 / 1.015f - 0.003f, pitch, 4);
    }

    [Fact]
    public void CameraSnapsInFollowModeWithinItsLimits()
    {
        player player = Player(1);
        player.transform.position = At(10, -10);
        camera view = player.camera;
        view.follow = true;
        // In follow mode the camera jumps straight onto the player but is clamped by the enabled
        // limits: x = 10 is held at Xmax 4, while y = -10 stays inside Ymin -20.
        view.restrict1 = view.restrict2 = true;
        view.Xmax = 4;
        view.Ymin = -20;

        Host.Frame();
        Assert.Equal((4f, -10f), (view.transform.position.x, view.transform.position.y));
        Assert.Equal(5, view.GetComponent<Camera>().orthographicSize);
    }

    [Fact]
    public void Hud()
    {
        PlayerPrefs.SetInt("MaxScore", 1234);
        player player = Player(1);
        Hp hud = Example.Hud(player);
        Host.Frame();
        Assert.Contains("1234", hud.score.text);

        // While touch is enabled, hp drains 1 per frame: 150 becomes 145 after five frames. That
        // shows as 145 / 300 ≈ 48.3%, printed as "48 %", with energy 2 of 5 filling 0.4.
        player.hp = 150;
        player.Energy = 2;
        Host.Frame(5);
        Assert.Equal(145, player.hp, 4);
        Assert.Equal("48 %", hud.textHP.text);
        Assert.Equal(145 / 300f, hud.GetComponent<UnityEngine.UI.Image>().fillAmount, 4);
        Assert.True(hud.imageHPLose.fillAmount > 0.5f);
        Assert.Equal(0.75f, hud.imageHP.color.r);
        Assert.Equal("2 / 5", hud.textEnergy.text);
        Assert.Equal(0.4f, hud.imageEnergy.fillAmount, 2);
        // With touch disabled, the drain stops and hp stays at 145.
        player.EnableTouch = false;
        Host.Frame(5);
        Assert.Equal(145, player.hp, 4);
    }

    [Fact]
    public void ComboCountsHitsAndResetsOnAReleaseWithoutKill()
    {
        player player = Player(1);
        Hp hud = Example.Hud(player);
        Host.Frame();

        // Three hits during a kill show "3 Hits" with its size and color, and raise the score to
        // 55.
        player.hit = 3;
        player.killing = true;
        Host.Frame();
        Assert.Equal("3 Hits", hud.hit.text);
        Assert.Equal(55, player.score);
        Assert.Equal(95, hud.hit.fontSize);
        Assert.Equal((0.5f, 0.7f, 1f), (hud.hit.color.r, hud.hit.color.g, hud.hit.color.b));
        // The first release without a kill keeps the counter. The next one clears the text and
        // resets hit to 0.
        Drag(At(0, 0), At(0, 0));
        Assert.Equal("3 Hits", hud.hit.text);
        Drag(At(0, 0), At(0, 0));
        Assert.Equal("", hud.hit.text);
        Assert.Equal(0, player.hit);
    }
}
