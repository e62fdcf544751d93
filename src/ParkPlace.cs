/*
 * Draws a colored sphere and a wire box at this object's position as scene gizmos, so parking
 * spots show up in the editor.
 */
using UnityEngine;
[ExecuteInEditMode]
public class ParkPlace : MonoBehaviour
{
    public Color GizmosColor = Color.red;

    public float raduis = 0.2f;
    public Vector3 size = Vector3.one;
    private void OnDrawGizmos()
    {
        Gizmos.color = GizmosColor;
        Gizmos.DrawSphere(transform.position, raduis);
        Gizmos.DrawWireCube(transform.position, size);
    }
}
