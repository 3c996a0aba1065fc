using UnityEngine;

public class ObjectRotation : MonoBehaviour {

    // Turns a second about z, handed in by ClockController.Start
    public float RotationSpeed;

	// Update is called once per frame
	void Update () {
        transform.Rotate(0f, 0f, RotationSpeed * 360f * Time.deltaTime);
	}
}
