using UnityEngine;
using Xunit;

public class MenuTests : SceneTest
{
    [Fact]
    public void WorldMap()
    {
        PlayerPrefs.SetInt("ChooseWorld", 2);
        WorldChoose map = new GameObject("map").AddComponent<WorldChoose>();
        map.World1 = new GameObject("World1");
        map.World1.SetActive(false);
        map.WorldMapUI = new GameObject("WorldMapUI");

        Host.Frame();

        Assert.True(map.World1.activeSelf);
        Assert.False(map.WorldMapUI.activeSelf);
        Assert.Equal(2, PlayerPrefs.GetInt("WorldID"));
        Assert.Equal(0, PlayerPrefs.GetInt("ChooseWorld"));
    }
}
