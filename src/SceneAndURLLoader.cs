/*
 * Loads scenes or opens links from UI events, closing the child pause menu before a scene change.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneAndURLLoader : MonoBehaviour 
{
    private PauseMenu m_PauseMenu;          // Reference to the attached pause menu.


    void Awake()
    {
        // Reference is gotten.
        m_PauseMenu = GetComponentInChildren<PauseMenu>();
    }


    public void SceneLoad(string sceneName)
    {
        // The pause menu is turned off first so it is not left on when the new scene starts.
        m_PauseMenu.MenuOff();
        SceneManager.LoadScene(sceneName);
    }

    public void LoadURL(string url)
    {
        Application.OpenURL(url);
    }
}
