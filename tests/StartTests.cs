using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class StartTests : World
{
    [Fact]
    public void SplashLoadsPlayingAfterOneAndAHalfSecondsAndKeepsAds()
    {
        SceneManager.LoadScene("start");
        Engine.Step();
        Transform cube = At("Cube").transform;
        Engine.Run(1.0f);
        Assert.Equal("start", SceneManager.GetActiveScene().name);
        Assert.True(cube.position.y > 1f);
        Engine.Run(0.6f);
        Assert.Equal("playing", SceneManager.GetActiveScene().name);
        Assert.NotNull(AdsControl.Instance);
        Assert.Same(AdsControl.Instance.gameObject, At("AdsControl"));
        Assert.NotNull(At("Canvas/GameRoom/Main"));
        Assert.Empty(Engine.errors);
    }
}
