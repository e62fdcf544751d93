using UnityEngine;

/// <summary>
/// Switches between a set of panels so that one is current, remembering the single panel it
/// replaced. On enable it hides all panels and shows the first, and panels are looked up by their
/// GameObject names. Opening a panel closes the previous one; closing the current panel brings back
/// the one it replaced, once.
/// </summary>
public class PanelManager : MonoBehaviour
{
    public PanelInstance[] Panels;
   
    /// <summary>
    /// Holds only one level of history, so closing twice does not go back two panels.
    /// </summary>
    private PanelInstance prePanel;
    private PanelInstance curPanel;

    private void OnEnable()
    {
        CloseAllPanel();
        //只显示第一面板，实际情况需要自己做修改
        if (Panels.Length > 0)
        {
            PanelInstance panel = Panels[0];
            if (panel != null)
            {
                panel.gameObject.SetActive(true);
                curPanel = panel;
            }
        }
    }

    //PanelInstance挂载Button控件的Onclick()里
    public void OpenPanelByName(string name)              
    {                                                               
        PanelInstance panel = GetPanelByName(name);

        // Asking for the panel that is already current does nothing.
        if (panel != null && panel != curPanel)
        {
            prePanel = curPanel;
            curPanel = panel;
            curPanel.Open();

            // The new panel is opened before the old one closes, so there is no frame with neither
            // panel shown.
            if (prePanel != null)
            {
                prePanel.Close();
            }
        }
    }

    public void ClosePanelByName(string name)  //keep your panelname must same as your panel name
    {
        PanelInstance panel = GetPanelByName(name);

        // Only the current panel can be closed this way; names of other panels are ignored.
        if (panel != null && panel == curPanel)
        {
            panel.Close();
            //显示上一个界面
            if (prePanel != null)
            {
                curPanel = prePanel;
                // Clearing the history means a later close of this panel leaves nothing shown.
                prePanel = null;
                curPanel.Open();
            }
        }
    }

    /// <summary>
    /// Linear search that returns the first non-null panel with a matching GameObject name, or null
    /// if none matches.
    /// </summary>
    private PanelInstance GetPanelByName(string panelName)
    {
        PanelInstance panel = null;
        for (int i = 0; i < Panels.Length; i++)
        {
            panel = Panels[i];
            if (panel != null)
            {
                if (panel.gameObject.name == panelName)
                {
                    return panel;
                }
            }
        }
        return null;
    }

    private void CloseAllPanel()
    {
        PanelInstance panel = null;
        for (int i = 0; i < Panels.Length; i++)
        {
            panel = Panels[i];
            if (panel != null)
            {
                panel.gameObject.SetActive(false);
            }
        }
    }
}
