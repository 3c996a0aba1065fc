using UnityEngine;
using UnityEngine.UI;

public class TimerController : MonoBehaviour {
    public Text TimerText; // Reference to the Text component that displays the timer
    public double remainingDuration; // Keep track of the timer duration

    void Start()
    {
      
    }

    // Update the timer text every 0.1 seconds
    void UpdateTimer()
    {
        TimerText.text = string.Format("{0:0.0}", remainingDuration);
        if (remainingDuration <= 0)
        {
            CancelInvoke("UpdateTimer"); // Stop the timer when it reaches 0 seconds
        }
        else
        {
            // Rounding keeps repeated 0.1 steps exact, so 3.0 becomes 2.9 rather than 2.8999999.
            remainingDuration = System.Math.Round(remainingDuration - 0.1, 1);
        }
    }

    // Start the countdown timer
    public void StartTimer(double duration)
    {
        remainingDuration = duration;
        StopTimer(); // A running countdown is replaced, not stacked
        // Zero delay shows the starting value at once.
        InvokeRepeating("UpdateTimer", 0f, 0.1f); // Update the timer every 0.1 seconds
    }
    public void StopTimer()
    {
        CancelInvoke("UpdateTimer");
    }
}
