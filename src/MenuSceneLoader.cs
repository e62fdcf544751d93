using UnityEngine;

public class MenuSceneLoader : MonoBehaviour
{
    public GameObject menuUI;       // Reference to the UI prefab that will be instantiated.

    private GameObject m_Go;                      // Reference to the instance prefab.


    void Awake()
    {
        // The prefab is only expected to be instantiated once.
        if (m_Go == null)
            m_Go = Instantiate(menuUI);
    }
}
