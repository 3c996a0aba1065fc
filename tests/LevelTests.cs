/*
 * Tests the main scene's clock-shooting play. Level loads "main" and returns its clocks in scene
 * order. AimAndShoot turns the source needle toward a target with SceneTest.Aim, runs one frame,
 * clicks shoot and then runs a second so that the shot can land. The tests cover the colour read
 * under the needle, advancing on a right colour until the level is completed, and failing on a
 * wrong colour or a wall.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests : SceneTest {
    private static MainGameController Game() { return Find<MainGameController>("GameController"); }

    // The scene's clocks in the order it lays them: the active one, the one above, the one to the right
    private static ClockController[] Level() {
        Load("main");
        return Clocks();
    }

    private static void AimAndShoot(ClockController from, ClockController at) {
        Aim(from, at.transform.position);
        // One frame runs between aiming and shooting, as the colour test also does after turning
        // the ring and needle.
        Host.RunFrame(1f / 60f);
        Click("btnShoot");
        Host.Run(1f);
    }

    [Fact]
    public void ActiveColourIsTheRingColourUnderTheNeedle() {
        ClockController clock = Level()[2];
        // This colour order comes from the layout fixed by SceneTest's random seed of 1.
        Assert.Equal(new[] { ColorCode.GREEN, ColorCode.BLUE, ColorCode.RED, ColorCode.ORANGE }, clock.ColorsList);
        // Ring 30 and needle 100 give 70; ring 100 and needle 30 give 290
        clock.Ring.transform.rotation = Quaternion.Euler(0f, 0f, 30f);
        clock.Needle.transform.rotation = Quaternion.Euler(0f, 0f, 100f);
        Host.RunFrame(1f / 60f);
        // With four colours, 70 degrees falls in the first quarter turn, which matches index 0,
        // GREEN.
        Assert.Equal(ColorCode.GREEN, clock.GetActiveColor());
        clock.Ring.transform.rotation = Quaternion.Euler(0f, 0f, 100f);
        clock.Needle.transform.rotation = Quaternion.Euler(0f, 0f, 30f);
        Host.RunFrame(1f / 60f);
        // 290 degrees falls in the last quarter turn, which matches index 3, ORANGE.
        Assert.Equal(ColorCode.ORANGE, clock.GetActiveColor());
    }

    [Fact]
    public void RightColoursAdvanceUntilTheLevelIsCompleted() {
        ClockController[] clocks = Level();
        AimAndShoot(clocks[0], clocks[1]);
        Assert.Equal(clocks[1].gameObject, Game().ActiveClock);
        Assert.True(clocks[1].IsActive);
        // The clock that was hit is gone, and the rest keep their order.
        Assert.Equal(clocks.Skip(1), Clocks());
        Assert.True(Logged("sound: active"));
        // No game-over panel appears while clocks remain.
        Assert.Null(GameObject.Find("GameOverPanel"));
        AimAndShoot(clocks[1], clocks[2]);
        Assert.Equal("Level completed", Label("lblTitle"));
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void WrongColourOrAWallFailsTheLevel(bool intoTheWall) {
        // Ads are removed so that no start interstitial is logged, and the check below then sees
        // only what the failure shows.
        MainGame.Instance.isRemovedAds = true;
        ClockController[] clocks = Level();
        // By the Direction convention, where 0 degrees points up, 180 degrees points the needle
        // straight down.
        if (intoTheWall) clocks[0].Needle.transform.rotation = Quaternion.Euler(0f, 0f, 180f);
        else Aim(clocks[0], clocks[2].transform.position);
        Host.RunFrame(1f / 60f);
        Click("btnShoot");
        Host.Run(1f);
        Assert.Equal("Level failed", Label("lblTitle"));
        Assert.True(Constants.IsGameOver);
        // A failed shot removes no clock.
        Assert.Equal(3, Clocks().Length);
        Assert.False(Host.Log.Any(line => line.StartsWith("HZInterstitialAd")));
    }
}
