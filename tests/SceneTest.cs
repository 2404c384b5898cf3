using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a clean engine and builds its objects as a scene would hold them.
/// </summary>
public abstract class SceneTest
{
    protected SceneTest()
    {
        Host.Reset();
    }

    protected static GameObject Particle(string name)
    {
        GameObject prefab = Host.Prefab(name);
        prefab.AddComponent<ParticleSystem>();
        return prefab;
    }

    protected static GameObject Body(string name, string tag, Vector3 position)
    {
        GameObject body = new GameObject(name) { tag = tag };
        body.transform.position = position;
        body.AddComponent<Rigidbody2D>();
        body.AddComponent<Collider2D>();
        return body;
    }

    /// <summary>
    /// The player named "player" with its camera and aim line, taking character "ID" from the save.
    /// </summary>
    protected static player Player(int id)
    {
        PlayerPrefs.SetInt("ID", id);
        player player = Body("player", "Player", new Vector3()).AddComponent<player>();
        GameObject view = new GameObject("camera");
        view.AddComponent<Camera>();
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

    /// <summary>
    /// Presses at from, drags to to and releases, a frame each.
    /// </summary>
    protected static void Drag(Vector3 from, Vector3 to)
    {
        Host.Press(from);
        Host.Frame();
        Host.Move(to);
        Host.Frame();
        Host.Release();
        Host.Frame();
    }
}
