using UnityEngine;
#if UNITY_EDITOR
using UnityEditor;
#endif

public class BoxGizmo : MonoBehaviour
{
    public string HandleTxt;

    public Vector3 TxtPositionOffset;

    public Color GizmosColor = Color.red;

    public float raduis = 0.2f;

    public Vector3 size = Vector3.one;

    private void OnDrawGizmos()
    {
        #if UNITY_EDITOR
        Gizmos.color = GizmosColor;

        Gizmos.DrawWireCube(transform.position + size * 0.5f, size);
        Handles.Label(transform.position + TxtPositionOffset, HandleTxt);
        #endif
    }
}
