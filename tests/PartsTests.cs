/*
 * Tests single components outside play: the home button's pulse, TimerController's countdown, and
 * EventBroadcaster's event methods, checked through reflection.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PartsTests : SceneTest {
    [Fact]
    public void ButtonPulsesUpAndBackEveryThreeSeconds() {
        Load("home");
        Transform button = GameObject.Find("btnAdFree").transform;
        // Each 1.5 seconds the scale swings between 1.2 and 1, so the three checks cover up, back
        // and up again. They compare to two decimals.
        foreach (float scale in new[] { 1.2f, 1f, 1.2f }) {
            Host.Run(1.5f);
            Assert.Equal(scale, button.localScale.x, 2);
        }
    }

    [Fact]
    public void TimerCountsDownToZeroAndStops() {
        GameObject obj = new GameObject("Timer");
        TimerController timer = obj.AddComponent<TimerController>();
        timer.TimerText = obj.AddComponent<Text>();
        timer.StartTimer(1.0);
        Host.Run(0.25f);
        // 0.75 seconds remain, and this shows rounded to one decimal as "0.8".
        Assert.Equal("0.8", timer.TimerText.text);
        timer.StartTimer(1.0); // again while running: one countdown, not two
        Host.Run(0.25f);
        // A restart resets the countdown to 1.0, so 0.25 seconds later it shows "0.8" again.
        Assert.Equal("0.8", timer.TimerText.text);
        Host.Run(1f);
        // The countdown stops at zero and does not go negative.
        Assert.Equal("0.0", timer.TimerText.text);
        timer.StartTimer(1.0);
        Host.Run(0.25f);
        timer.StopTimer();
        Host.Run(0.5f);
        // After StopTimer, half a second more leaves the display frozen at "0.8".
        Assert.Equal("0.8", timer.TimerText.text);
    }

    [Fact]
    public void EachBroadcasterMethodRaisesOneEvent() {
        EventBroadcaster broadcaster = new GameObject("Events").AddComponent<EventBroadcaster>();
        List<string> raised = new List<string>();
        EventInfo[] events = typeof(EventBroadcaster).GetEvents();
        // One handler per event records that event's name.
        Dictionary<EventInfo, EventBroadcaster.EventAction> handlers = events.ToDictionary(e => e, e => (EventBroadcaster.EventAction)(() => raised.Add(e.Name)));
        // A null target works here because the events are static.
        foreach (EventInfo e in events) e.AddEventHandler(null, handlers[e]);
        try {
            // DeclaredOnly leaves out methods inherited from MonoBehaviour, so only the
            // broadcaster's own methods are invoked.
            foreach (MethodInfo method in typeof(EventBroadcaster).GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
                method.Invoke(broadcaster, null);
        } finally {
            // The handlers are removed so that the static events hold no handlers into later
            // tests.
            foreach (EventInfo e in events) e.RemoveEventHandler(null, handlers[e]);
        }
        // Sorted names are compared, so every event must be raised exactly once, in any order.
        Assert.Equal(events.Select(e => e.Name).OrderBy(n => n), raised.OrderBy(n => n));
    }
}
