/*
 * Shows or hides its own GameObject; PanelManager calls these to switch panels.
 */
using UnityEngine;

public class PanelInstance : MonoBehaviour
{
    public void Open()
    {
        gameObject.SetActive(true);
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }
}
