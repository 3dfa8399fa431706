/*
 * Spins its object around local up at 20 degrees per second, scaled by frame time.
 */
using UnityEngine;

public class TankDisplayManager : MonoBehaviour{
    void Update() {
        transform.Rotate(Vector3.up, Time.deltaTime * 20f, Space.Self);
    }
}
