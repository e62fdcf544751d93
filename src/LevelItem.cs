/*
 * One button on the level select screen. Each time it is enabled, it shows LevelId + 1 on all its
 * labels and reads the level's stored state and star count. It then switches between the locked
 * and unlocked visuals. Clicking an unlocked item makes it the current level and loads the Game
 * scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelItem : MonoBehaviour {

  public GameObject UnLockPart;

  public GameObject LockPart;

  public int LevelId;

  public Text[] LevelIdLabel;

  public GameObject[] StarsImg;

  private int State;

  void OnEnable()
  {
    SetIdLabel();

    if (UnitZ.dataManager)
    {
      LevelData levelData = UnitZ.dataManager.GetLeveDataById(LevelId);

      if (levelData != null)
      {
        State = levelData.State;

        SetState();

        SetLightStar(levelData.StarsCount);

      }
      else
      {
        Debuger.LogError("没有找到关卡数据 id = " + LevelId);
      }

    }
  }

	private void SetIdLabel()
	{
    for (int i = 0; i < LevelIdLabel.Length; i++)
    {
      LevelIdLabel[i].text = (LevelId + 1).ToString();
    }
	}

	private void SetLightStar(int count){

    for (int i = 0; i < StarsImg.Length; i++)
    {

      // Lights the first count stars. With 3 images and count 2, indexes 0 and 1 show and index 2
      // hides.
      if (count - i > 0)
      {
        StarsImg[i].SetActive(true);
      }else{
        StarsImg[i].SetActive(false);
      }

    }


	}

	private void SetState(){

	  if (State == 0)
	  {
	    LockPart.SetActive(true);
	    UnLockPart.SetActive(false);
    }
    else
	  {
	    LockPart.SetActive(false);
	    UnLockPart.SetActive(true);
	  }

  }

	public void OnItemClicked()
	{
    // State 0 is locked, so clicks on it do nothing. State is refreshed only in OnEnable.
    if (State != 0)
    {
      Debuger.Log("进入关卡 id= "+LevelId);

      if (UnitZ.dataManager != null && UnitZ.dataManager.playerInfo != null)
      {

        UnitZ.dataManager.playerInfo.CurLevelId = LevelId;

        SceneManager.LoadScene("Game");

      }

    }
	}

}
