/*
 * Exposes an assignable mesh renderer reference; it has no behaviour of its own.
 */
using UnityEngine;

public class ParkedCar : MonoBehaviour
{

    public MeshRenderer meshRenderer;
}
