/*
 * Plays the free-form scene as a player would and checks what follows: a new round's layout,
 * needles and ring turning, a hit that hands the active clock over, a miss that ends the round and
 * saves the best, a wrong-colour hit, and the way home. Each test loads free_form, acts with
 * Click, Host.PressKey and Host.Run, then reads clocks, labels, Host.Log and the PlayerPrefs file.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class FreeFormTests : SceneTest {
    private static FreeFormGameController Game() { return Find<FreeFormGameController>("GameController"); }

    private static ClockController Active() { return Game().ActiveClock.GetComponent<ClockController>(); }

    private static ClockController Nearest(ClockController from) {
        // Closest by straight-line distance; First throws when no other clock exists.
        return Clocks().Where(c => c != from).OrderBy(c => (c.transform.position - from.transform.position).magnitude).First();
    }

    [Fact]
    public void RoundStartsWithNineClocksOfOneColourAndTheSavedBest() {
        MainGame.Instance.bestScore = 7;
        Load("free_form");
        ClockController[] clocks = Clocks();
        Assert.Equal(9, clocks.Length);
        Assert.Single(clocks.Select(c => c.ActivColor).Distinct());
        Assert.Equal(Game().ActiveClock, Assert.Single(clocks, c => c.IsActive).gameObject);
        for (int i = 0; i < clocks.Length; i++) {
            Vector3 p = clocks[i].transform.position;
            Assert.InRange(p.x, -3f, 3f);
            Assert.InRange(p.y, -4f, 4f);
            // ValidateBoxNewPosition's rule, each clock against those placed before it
            for (int j = 0; j < i; j++) {
                Transform t = clocks[j].transform;
                // The earlier clock's box grown by 0.1 on each side: a clock at (1, 1) with scale
                // 0.5 gives (0.9, 0.9, 0.7, 0.7). The new clock's box uses its x scale for both
                // sides, and touching edges pass.
                Rect padded = new Rect(t.position.x - 0.1f, t.position.y - 0.1f, t.localScale.x + 0.2f, t.localScale.y + 0.2f);
                Assert.False(padded.Overlaps(new Rect(p.x, p.y, clocks[i].transform.localScale.x, clocks[i].transform.localScale.x)));
            }
        }
        Assert.Equal("0", Label("lblScore"));
        Assert.Equal("7", Label("lblBestScore"));
    }

    [Fact]
    public void NeedlesTurnAtTheirSpeedTheOtherWayWhenReversed() {
        Load("free_form");
        ClockController[] clocks = Clocks();
        float[] before = clocks.Select(c => c.Needle.transform.rotation.eulerAngles.z).ToArray();
        float ring = Active().Ring.transform.rotation.eulerAngles.z;
        Host.Run(0.5f);
        for (int i = 0; i < clocks.Length; i++) {
            float speed = clocks[i].Needle.GetComponent<ObjectRotation>().RotationSpeed;
            Assert.Equal(clocks[i].IsReverse, speed < 0f);
            // Half a second at RotationSpeed turns per second is speed × 180 degrees, e.g. 0.5
            // gives 90, checked to one decimal place.
            Assert.Equal(speed * 180f, Turned(before[i], clocks[i].Needle), 1);
        }
        // SetSpeed stores the ring's speed negated, so the ring turns against its needle
        float ringSpeed = Active().Ring.GetComponent<ObjectRotation>().RotationSpeed;
        Assert.Equal(Active().IsReverse, ringSpeed > 0f);
        Assert.Equal(ringSpeed * 180f, Turned(ring, Active().Ring), 1);
    }

    private static float Turned(float before, GameObject obj) {
        // Signed change wrapped into -180 to 180: 350 to 10 gives (-340 % 360 + 540) % 360 - 180 =
        // 20; so the checks need speeds under one turn a second.
        return ((obj.transform.rotation.eulerAngles.z - before) % 360f + 540f) % 360f - 180f;
    }

    [Fact]
    public void ShotAlongTheNeedleHitsAClockThatTakesOver() {
        Load("free_form");
        ClockController old = Active();
        Aim(old, Nearest(old).transform.position);
        Click("btnShoot");
        GameObject projectile = GameObject.Find("projectile");
        Assert.Equal(old.ActivColor, projectile.GetComponent<ProjectileObj>().ActivColorCode);
        // Unit vector of the needle's angle minus the shot's direction: under 0.01 long means the
        // shot flies along the needle.
        Vector3 along = Direction(old.Needle.transform.rotation.eulerAngles.z) - projectile.GetComponent<Rigidbody>().velocity.normalized;
        Assert.True(along.magnitude < 0.01f);
        Host.Run(1f);
        Assert.NotEqual(old, Active());
        Assert.True(Active().IsActive);
        Assert.DoesNotContain(old, Clocks());
        // Nine again although the old clock is gone, so a new one took its place.
        Assert.Equal(9, Clocks().Length);
        Assert.Equal("1", Label("lblScore"));
        Assert.True(Logged("sound: active"));
    }

    [Fact]
    public void MissEndsTheRoundAndStoresTheNewBest() {
        Load("free_form");
        Aim(Active(), Nearest(Active()).transform.position);
        Click("btnShoot");
        Host.Run(1f);
        Active().Needle.transform.rotation = Quaternion.Euler(0f, 0f, ClearAngle(Active()));
        Click("btnShoot");
        Host.Run(2f);
        Assert.Empty(Clocks());
        Assert.True(Logged("sound: failure"));
        Assert.Equal("New best score", Label("lblTitle"));
        Assert.Equal("1", Label("lblPopupScore"));
        Assert.Equal(1, MainGame.Instance.bestScore);
        Assert.Contains("best_score=1", File.ReadAllLines(PlayerPrefs.FilePath));
        Assert.True(Logged("HZInterstitialAd: shown 'default'"));
        // Once the game is over ShootProjectile returns early, so no projectile appears.
        Click("btnShoot");
        Assert.Null(GameObject.Find("projectile"));
    }

    [Fact]
    public void WrongColourHitIsIgnored() {
        Load("free_form");
        ClockController target = Nearest(Active());
        // All clocks start with one colour, so switching RED to GREEN or any other to RED leaves
        // the target unlike the active clock.
        target.ActivColor = target.ActivColor == ColorCode.RED ? ColorCode.GREEN : ColorCode.RED;
        Aim(Active(), target.transform.position);
        Click("btnShoot");
        Host.Run(0.3f);
        Assert.False(target.IsActive);
        Assert.Contains(target, Clocks());
    }

    [Fact]
    public void HomeButtonAndBackKeyRequestTheLoadingScene() {
        Load("free_form");
        Click("btnHome");
        Assert.Equal("home", Constants.SceneToLoad);
        Assert.Equal(new[] { "sound: click", "scene requested: loading_scene" }, Host.Log);
        // Cleared so the Escape key's result is checked on its own.
        Constants.SceneToLoad = string.Empty;
        Host.Log.Clear();
        Host.PressKey(KeyCode.Escape);
        Host.RunFrame(1f / 60f);
        Assert.Equal("home", Constants.SceneToLoad);
        Assert.Equal(new[] { "sound: click", "scene requested: loading_scene" }, Host.Log);
    }
}
