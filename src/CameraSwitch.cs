/*
 * Cycles through a list of objects, showing exactly one at a time and writing its name into a UI
 * text.
 */
using UnityEngine;
using UnityEngine.UI;

public class CameraSwitch : MonoBehaviour 
{
    public GameObject[] objects;
    public Text text;

    private int m_CurrentActiveObject;


    private void OnEnable()
    {
        // The index starts at 0, so on first enable the label names the first object.
        text.text = objects[m_CurrentActiveObject].name;
    }


    public void NextCamera()
    {
        // Wraps to the start; with three objects, index 2 goes to 0.
        int nextActiveObject = m_CurrentActiveObject + 1 >= objects.Length ? 0 : m_CurrentActiveObject + 1;

        for (int i = 0; i < objects.Length; i++)
        {
            objects[i].SetActive(i == nextActiveObject);
        }

        m_CurrentActiveObject = nextActiveObject;
        text.text = objects[m_CurrentActiveObject].name;
    }
}
