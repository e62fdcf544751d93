/*
 * Moves its object along world forward at twenty units per second, scaled by frame time.
 */
using UnityEngine;

public class BoxTest : MonoBehaviour {
    void Update() {
        transform.position += Vector3.forward * Time.deltaTime * 20;
    }
}
