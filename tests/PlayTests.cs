using UnityEngine;
using Xunit;

public class PlayTests : SceneTest
{

    [Fact]
    public void DragToLaunch()
    {
        player player = Player(1);

        Drag(new Vector3(100, 100, 0), new Vector3(240, 100, 0));

        Assert.Equal(140 * 2.5f / 35, player.v.velocity.x, 4);
        Assert.Equal(0, player.v.velocity.y, 4);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(4, player.Energy, 4);
    }

    [Fact]
    public void Hud()
    {
        PlayerPrefs.SetInt("MaxScore", 1234);
        player player = Player(1);
        Hp hud = Example.Hud(player);

        Host.Frame();

        Assert.Contains("1234", hud.score.text);
    }
}
