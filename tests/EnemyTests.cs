/*
 * Checks the scene scripts one at a time on a bare scene. Each test builds bodies with Example's
 * builders or Prop, runs Host frames so that Start and the fixed steps take place, and sends
 * contacts by hand through Host.Collide or Host.Trigger. It then asserts on fields, PlayerPrefs
 * values, the active scene or which objects remain. Spawned particles are counted by their
 * "(Clone)" names.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class EnemyTests : SceneTest
{
    /// <summary>
    /// Names the body after the script type and tags it; Example.Body has already given it a
    /// Rigidbody2D and a Collider2D.
    /// </summary>
    static T Prop<T>(string tag, Vector3 position) where T : Component
    {
        return Example.Body(typeof(T).Name, tag, position).AddComponent<T>();
    }

    static void Enter(Component receiver, Component other)
    {
        Host.Trigger("OnTriggerEnter2D", receiver.gameObject, other.gameObject);
    }

    /// <summary>
    /// True only once a Host.Frame has ended after the object was destroyed, since removal from
    /// Host.Objects waits for the end of the frame.
    /// </summary>
    static bool Gone(Component component)
    {
        return !Host.Objects.Contains(component.gameObject);
    }

    static int Count(string name)
    {
        // Only clones that were played are counted; the prefabs from Example.Particle sit outside
        // Host.Objects and carry the ParticleSystem that each clone copies.
        return Host.Objects.Count(o => o.name == name + "(Clone)" && o.GetComponent<ParticleSystem>().isPlaying);
    }

    [Fact]
    public void RedEnemy()
    {
        player player = Player(1);
        enermyRed enemy = Example.Enemy(At(3, 0));
        enemy.HP = 2;
        Host.Frame();
        player.hp = 100;

        Host.Collide(enemy.gameObject, player.gameObject);
        Assert.Equal(1, enemy.HP);
        Assert.Equal(0.8f, enemy.transform.localScale.x, 4);
        Assert.Equal(300, player.hp);
        Assert.Equal(1, player.hit);
        // A second contact right away leaves HP at 1; the third, 19 frames (about 0.32 s) later,
        // is expected to kill the enemy.
        Host.Collide(enemy.gameObject, player.gameObject);
        Assert.Equal(1, enemy.HP);
        Host.Frame(19);
        Host.Collide(enemy.gameObject, player.gameObject);
        Host.Frame();
        Assert.Equal(1, player.kill);
        // The kill shows only after the frame, when the destroyed enemy leaves Host.Objects; the
        // two hit clones match the two contacts that took HP.
        Assert.True(Gone(enemy));
        Assert.Equal(1, Count("die"));
        Assert.Equal(2, Count("hit"));
    }

    [Fact]
    public void RedEnemyTakesBulletsOnlyAndFiresItsDeathTriggers()
    {
        player player = Player(1);
        enermyRed enemy = Example.Enemy(At(3, 0));
        enemy.DeathTrigerWin = enemy.DeathTrigerChangeValue1 = enemy.DeathTrigerLoadPlace1 = true;
        enemy.DeathTrigerChangeValue = "WinStar";
        enemy.value = 3;
        enemy.DeathTrigerLoadPlace = "1-2";
        Host.Frame();

        // An Untagged body leaves HP at 1, while a body tagged "Bullet" is expected to kill the
        // enemy and fire all three death options.
        Host.Collide(enemy.gameObject, Example.Body("rock", "Untagged", At(0, 0)));
        Assert.Equal(1, enemy.HP);
        Host.Collide(enemy.gameObject, Example.Body("shot", "Bullet", At(0, 0)));
        Assert.Equal(1, player.kill);
        Assert.True(player.getEnergy);
        Assert.Equal(1, PlayerPrefs.GetInt("Win"));
        Assert.Equal(3, PlayerPrefs.GetInt("WinStar"));
        Assert.Equal("1-2", PlayerPrefs.GetString("goto"));
        Host.Frame();
        Assert.Equal("LoadScene", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void RedEnemyBarsFollowAndItTurnsToThePlayer()
    {
        player player = Player(1);
        enermyRed enemy = Example.Enemy(At(3, 0));
        enemy.HP = 4;
        enemy.showHP = true;
        // Wiring after Example.Enemy keeps its particle prefabs and gives the other null engine
        // fields fresh objects, so the HP images exist.
        Host.Wire(enemy);
        Host.Frame();

        Host.Collide(enemy.gameObject, player.gameObject);
        Host.Trigger("OnTriggerStay2D", enemy.gameObject, player.gameObject);
        Host.Frame();
        // With 3 of 4 HP left the fill is 0.75; the second bar is expected to lag above it after
        // one frame.
        Assert.Equal(0.75f, enemy.imageHP.fillAmount);
        Assert.InRange(enemy.imageHPLose.fillAmount, 0.76f, 1f);
        Assert.Equal(210, enemy.transform.rotation.eulerAngles.z, 1);
    }

    [Fact]
    public void BlueEnemy()
    {
        player player = Player(1);
        enermyBlue blue = Prop<enermyBlue>("enermy", At(2, 0));
        blue.Particle = Example.Particle("a");
        blue.Particle2 = Example.Particle("b");
        Host.Frame();
        player.hp = 100;

        Enter(blue, Example.Body("rock", "Untagged", At(0, 0)).transform);
        Assert.Equal(0, player.kill);
        Enter(blue, player);
        Assert.Equal((1, 1f, 600f), (player.kill, player.hit, player.hp));
        Assert.True(player.getEnergy && player.killing);
        Host.Frame();
        Assert.True(Gone(blue));
        Assert.Equal((1, 1), (Count("a"), Count("b")));
    }

    [Fact]
    public void GreenHazard()
    {
        player player = Player(1);
        enermyGreen green = Prop<enermyGreen>("enermy", At(1, 0));
        green.damage = 50;
        Host.Frame();

        Enter(green, player);
        Host.Frame();
        Assert.Equal(250, player.hp);
        Assert.True(Gone(green));
    }

    [Fact]
    public void GreenHazardCanStayAndDestroyOthersCountingEnemies()
    {
        player player = Player(1);
        enermyGreen green = Prop<enermyGreen>("enermy", At(1, 0));
        green.DontDestroyItself = green.DestroyOther = true;
        GameObject enemy = Example.Body("red", "enermy", At(5, 0));
        GameObject rock = Example.Body("rock", "Untagged", At(6, 0));
        Host.Frame();

        Host.Collide(green.gameObject, player.gameObject);
        Host.Collide(green.gameObject, enemy);
        Host.Trigger("OnTriggerEnter2D", green.gameObject, rock);
        Host.Frame();
        Assert.Equal(300 - 9999, player.hp);
        Assert.False(Gone(green));
        Assert.DoesNotContain(enemy, Host.Objects);
        Assert.DoesNotContain(rock, Host.Objects);
        // Two objects are destroyed, but only one carries the "enermy" tag, and the saved kill
        // count is expected to be 1.
        Assert.Equal(1, PlayerPrefs.GetInt("kill"));
    }

    [Fact]
    public void WhitePickup()
    {
        player player = Player(1);
        enermyWhite white = Prop<enermyWhite>("Untagged", At(1, 0));
        white.Particle = Example.Particle("a");
        Host.Frame();
        player.Energy = 0;

        Enter(white, player);
        Host.Frame();
        Assert.Equal(5, player.Energy);
        Assert.True(Gone(white));
    }

    [Fact]
    public void BlackHole()
    {
        EnermyBlack hole = Prop<EnermyBlack>("Untagged", At(0, 0));
        hole.speed = 10;
        GameObject rock = Example.Body("rock", "Untagged", At(3, 4));

        Host.Trigger("OnTriggerStay2D", hole.gameObject, rock);
        // No frame runs, so Start never runs and the trigger alone sets the velocity. The expected
        // values are the unit vector from the rock to the hole, (-0.6, -0.8), times speed 10 and
        // the 0.02 s step that AddForce multiplies by.
        Vector2 velocity = rock.GetComponent<Rigidbody2D>().velocity;
        Assert.Equal(-0.12f, velocity.x, 4);
        Assert.Equal(-0.16f, velocity.y, 4);
    }

    [Fact]
    public void Respawn()
    {
        player player = Player(1);
        enermyRe point = Prop<enermyRe>("Untagged", At(8, 8));
        new GameObject("ComeBackToLife").AddComponent<ComeBackToLife>().player = player;
        PlayerPrefs.SetFloat("player.life.position.x", 5);
        PlayerPrefs.SetFloat("player.life.position.y", 6);
        Host.Frame();
        player.hp = 10;
        player.Energy = 0;
        player.v.velocity = new Vector2(3, 0);

        Host.Collide(point.gameObject, player.gameObject);
        Host.Frame();
        Assert.Equal((5f, 6f), (player.transform.position.x, player.transform.position.y));
        Assert.Equal((300f, 5f, 0f), (player.hp, player.Energy, player.v.velocity.x));
        Assert.Equal(0, PlayerPrefs.GetFloat("Re"));
    }

    [Fact]
    public void Bomb()
    {
        Explode bomb = Prop<Explode>("Untagged", At(0, 0));
        bomb.r = bomb.GetComponent<Rigidbody2D>();
        bomb.Particle = Example.Particle("boom");
        bomb.Strong = 10;
        GameObject rock = Example.Body("rock", "Untagged", At(3, 4));
        Rigidbody2D body = rock.GetComponent<Rigidbody2D>();
        Host.Frame();

        // A speed of 3 is expected to be too slow to explode; at 5, two contacts give only one
        // boom clone.
        body.velocity = new Vector2(3, 0);
        Host.Collide(bomb.gameObject, rock);
        Assert.Equal(0, Count("boom"));
        body.velocity = new Vector2(5, 0);
        Host.Collide(bomb.gameObject, rock);
        Host.Collide(bomb.gameObject, rock);
        Assert.Equal(1, Count("boom"));
        // A zero velocity keeps the rock at (3, 4) through the next frames, because fixed steps
        // move live bodies by their velocity. The 0.16 is then 0.8 times Strong 10 times 0.02.
        body.velocity = new Vector2(0, 0);
        Host.Frame(4);
        Host.Trigger("OnTriggerStay2D", bomb.gameObject, rock);
        Assert.Equal(0.16f, body.velocity.y, 4);
        Host.Frame(5);
        Assert.True(Gone(bomb));
    }

    [Fact]
    public void RedirectPad()
    {
        player player = Player(1);
        ChangeDirection pad = Prop<ChangeDirection>("Untagged", At(0, 0));
        pad.Velosity = 20;
        Host.Frame();

        Enter(pad, player);
        Assert.Equal(0, player.v.velocity.x, 2);
        Assert.Equal(20, player.v.velocity.y, 4);
        Host.Frame();
        Assert.False(Gone(pad));
    }

    [Fact]
    public void RedirectPadWithoutSpeedKeepsThePlayersAtLeastMinSpeedAndCanBeUsedUp()
    {
        player player = Player(1);
        ChangeDirection pad = Prop<ChangeDirection>("Untagged", At(0, 0));
        pad.transform.rotation = Quaternion.Euler(0, 0, -90);
        pad.duribility = false;
        Host.Frame();
        player.v.velocity = new Vector2(3, 4);
        // This frame moves the player by its velocity before the pad is entered; the speed of 5 is
        // expected to come out as 10 along x from the pad turned -90 degrees about z.
        Host.Frame();

        Enter(pad, player);
        Assert.Equal(10, player.v.velocity.x, 3);
        Host.Frame();
        Assert.True(Gone(pad));
    }

    [Fact]
    public void TriggerArea()
    {
        player player = Player(1);
        CollideTrigerObject area = Prop<CollideTrigerObject>("Untagged", At(0, 0));
        area.triger = area.disappear = true;
        Host.Wire(area);
        GameObject shot = Example.Body("shot", "Bullet", At(0, 0));

        // No frame runs, so only the messages act. While bullet is false, the bullet's entry is
        // expected to leave ob inactive; once bullet is true, the same entry shows it.
        Host.Trigger("OnTriggerEnter2D", area.gameObject, shot);
        Assert.False(area.ob.activeSelf);
        Enter(area, player);
        Assert.True(area.ob.activeSelf);
        Host.Trigger("OnTriggerExit2D", area.gameObject, player.gameObject);
        Assert.False(area.ob.activeSelf);
        area.bullet = true;
        Host.Trigger("OnTriggerEnter2D", area.gameObject, shot);
        Assert.True(area.ob.activeSelf);
    }

    [Fact]
    public void HomingEnemy()
    {
        Player(1).transform.position = At(0, 10);
        FollowPlayer homing = Prop<FollowPlayer>("enermy", At(0, 0));
        homing.v = homing.GetComponent<Rigidbody2D>();
        homing.Speed = 5;

        // Two frames give 2/60 s but just one 0.02 s fixed step, because the first frame's 1/60 s
        // falls short, so FixedUpdate runs once; a player straight above gives 90 degrees.
        Host.Frame(2);
        Assert.Equal(90, homing.transform.rotation.eulerAngles.z, 1);
        Assert.Equal(5 * 0.02f * 0.99f, homing.v.velocity.y, 4);
    }

    [Fact]
    public void Shot()
    {
        ShotBehavior shot = new GameObject("shot").AddComponent<ShotBehavior>();
        // Euler(0, 90, 0) makes the stub's forward (1, 0, 0), so x after one 1/60 s frame equals
        // 1000 units per second along forward.
        shot.transform.rotation = Quaternion.Euler(0, 90, 0);

        Host.Frame();
        Assert.Equal(1000 / 60f, shot.transform.position.x, 3);
    }

    [Fact]
    public void ParallaxLayer()
    {
        parallax layer = new GameObject("layer").AddComponent<parallax>();
        layer.transform.position = At(1, 1);
        layer.rate = 0.5f;
        layer.Camera = new GameObject("camera").transform;
        layer.Camera.position = At(10, 4);

        Host.Frame();
        // For x and y, each value is the start plus the camera's position times rate: 1 + 10 × 0.5
        // = 6 and 1 + 4 × 0.5 = 3.
        Assert.Equal((6f, 3f, 20f), (layer.transform.position.x, layer.transform.position.y, layer.transform.position.z));
    }

    static AudioSource Sound(Vector3 position)
    {
        // Host.Open clears Host.Objects, so each call starts from an empty scene and a test can
        // call Sound more than once.
        Host.Open("1-1");
        Player(1);
        AudioSource sound = new GameObject("sound").AddComponent<AudioSource>();
        sound.transform.position = position;
        sound.gameObject.AddComponent<VolumeChangedByDistance>();
        Host.Frame(2);
        return sound;
    }

    [Fact]
    public void PositionalSound()
    {
        AudioSource sound = Sound(At(10, 2));

        // sqrt(104) is the length of (10, 2): 10² + 2² = 104.
        Assert.Equal(1 - System.Math.Sqrt(104) / 50, sound.volume, 4);
        Assert.Equal(0.7f, sound.panStereo);
    }

    [Fact]
    public void SoundOnTheLeftPansLeftAndAboveNearTheMiddle()
    {
        Assert.Equal(-0.7f, Sound(At(-10, 2)).panStereo);
        Assert.Equal(0.07f, Sound(At(2, 10)).panStereo, 4);
    }

    [Fact]
    public void Particles()
    {
        new GameObject("trail").AddComponent<GeneralPartical>().Particle = Example.Particle("spark");
        player player = Player(3);
        player.ParticleDie.AddComponent<replay>();
        Host.Frame(6);
        Assert.Equal(5, Count("spark"));

        PlayerPrefs.SetFloat("player.hp", -9999);
        Host.Frame(3);
        Assert.Equal(0.4f, Time.timeScale);
        Assert.Equal(0.74f, Host.Objects.Single(o => o.name == "die(Clone)").GetComponent<ParticleSystem>().startColor.b);
        Host.Frame(121);
        // Once timeScale is 0, Host.Frame's deltaTime is 0, so later frames add no time and run no
        // fixed steps.
        Assert.Equal(0, Time.timeScale);
    }
}
