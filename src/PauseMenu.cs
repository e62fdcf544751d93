/*
 * Hides the pause menu by deactivating the object this component sits on.
 */
using UnityEngine;

public class PauseMenu : MonoBehaviour
{
  //关闭菜单
  public void MenuOff()
  {
    gameObject.SetActive(false);
  }
}
