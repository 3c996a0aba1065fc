using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

// The engine stand-in is global: one test at a time
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from a cleared scene, fresh player prefs and a fixed random layout
public abstract class SceneTest {
    protected SceneTest() {
        PlayerPrefs.DeleteAll();
        MainGame.Instance.InitializeGame_FromPlayerPrefernces();
        Constants.SceneToLoad = string.Empty;
        UnityEngine.Random.InitState(1);
        Host.Clear();
    }

    protected static void Load(string scene) {
        Assert.True(Scenes.Load(scene));
        Host.RunFrame(1f / 60f);
    }

    protected static T Find<T>(string name) where T : class { return GameObject.Find(name).GetComponent<T>(); }
    protected static void Click(string button) { Find<Button>(button).Click(); }
    protected static string Label(string name) { return Find<Text>(name).text; }
    protected static ClockController[] Clocks() { return Object.FindObjectsOfType<ClockController>(); }
    protected static bool Logged(string line) { return Host.Log.Contains(line); }

    // Turns the clock's needle to point at the target
    protected static void Aim(ClockController clock, Vector3 target) {
        Vector3 d = target - clock.transform.position;
        clock.Needle.transform.rotation = Quaternion.Euler(0f, 0f, (float)(Math.Atan2(-d.x, d.y) * 180.0 / Math.PI));
    }

    protected static Vector3 Direction(float angle) {
        return new Vector3((float)-Math.Sin(angle * Math.PI / 180.0), (float)Math.Cos(angle * Math.PI / 180.0), 0f);
    }

    // An angle at which a shot from the clock meets no other clock before a wall
    protected static float ClearAngle(ClockController from) {
        return Enumerable.Range(0, 72).Select(i => i * 5f).First(angle => Enumerable.Range(0, 240).All(step => {
            Vector3 p = from.transform.position + Direction(angle) * (step * 0.05f);
            return Clocks().All(c => c == from || Math.Abs(p.x - c.transform.position.x) > c.transform.localScale.x / 2f + 0.2f
                || Math.Abs(p.y - c.transform.position.y) > c.transform.localScale.y / 2f + 0.2f);
        }));
    }
}
