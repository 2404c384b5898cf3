using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a clean engine and builds its objects as the example's scenes do.
/// </summary>
public abstract class SceneTest
{
    protected SceneTest()
    {
        Host.Reset();
    }

    /// <summary>
    /// The player taking character id's presets from the save.
    /// </summary>
    protected static player Player(int id)
    {
        PlayerPrefs.SetInt("ID", id);
        return Example.Player();
    }

    protected static Vector3 At(float x, float y)
    {
        return new Vector3(x, y, 0);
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
