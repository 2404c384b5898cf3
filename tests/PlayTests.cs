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
    }
}
